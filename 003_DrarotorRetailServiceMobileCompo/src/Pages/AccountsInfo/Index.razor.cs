/*
 * Blazor page, built by hand with RenderTreeBuilder, that shows the employee's SAP login and
 * password and lets them generate a new SAP password, limited by a cooldown whose start time is
 * kept in device storage. Office employees also get buttons that open bottom-sheet forms to change
 * or reset the computer password. Loading and generation results go into shared fields
 * (_accountInfo, the two error dictionaries and the busy flags), and the render methods read those
 * fields on the next render. Set _accountsInfoFormType or _accountsInfoPopupType first, then call
 * OpenForm or OpenPopUpForm, so that the form or popup draws the matching body. Resetting the
 * password requests a multifactor URL and passes it to the platform external-links service; the
 * success form opens only when a later navigation reaches the profile page with
 * IsPasswordReseted=true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.Employee.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.AccountsInfo;

/// <summary>
/// Members used here but not declared in this class, such as StateManager, OpenForm, CloseForm,
/// ShowForm, ShowPopUpForm, CanGoBack and GoBack, come from the base page.
/// </summary>
public class Index : ShellNavigationPageBase {
    [Inject]
    private EmployeeClient EmployeeClient { get; set; }
    [Inject]
    private IPlatformStorageService PlatformStorageService { get; set; }
    [Inject]
    private IPlatformExternalLinksService PlatformExternalLinksService { get; set; }
    [Inject]
    private HttpClient HttpClient { get; set; }

    /// <summary>
    /// Starts as an empty object so the render can read Login and Password before the load
    /// completes.
    /// </summary>
    private SapAccountInfo _accountInfo = new();
    /// <summary>
    /// Errors from loading the SAP account. Only a "summary" key makes the SAP section show the
    /// error instead of the credentials; see _hasSapAccountSummaryErrors.
    /// </summary>
    private Dictionary<string, List<string>> _sapAccountErrors = new();
    /// <summary>
    /// Shared by SAP password generation and the multifactor reset request. It is displayed only
    /// inside the office-employee block of the page body.
    /// </summary>
    private Dictionary<string, List<string>> _errors = new();
    private bool _isLoading;
    private bool _isChangingPassword;
    /// <summary>
    /// While true, a "the old password becomes invalid" confirmation replaces the password field
    /// and its button.
    /// </summary>
    private bool _showConfirmationOfPasswordGeneration;
    /// <summary>
    /// Also disables the "generate new" button, alongside the loading and changing flags.
    /// </summary>
    private bool _hasSapAccountSummaryErrors => _sapAccountErrors != null && _sapAccountErrors.Count > 0 && _sapAccountErrors.ContainsKey("summary");
    /// <summary>
    /// Set just before the cooldown popup opens. The popup renders its minutes and seconds.
    /// </summary>
    private TimeSpan _timeUntilNextChangePasswordAvailable;

    /// <summary>
    /// Selects the body _renderFormBody draws inside the BottomForm. _renderPopupBody reads
    /// _accountsInfoPopupType in the same way.
    /// </summary>
    private AccountsInfoFormType _accountsInfoFormType;
    private AccountsInfoPopupType _accountsInfoPopupType;

    /// <summary>
    /// The account load is awaited before the base initialization runs. While it is in flight,
    /// _isLoading makes the SAP section show a loader.
    /// </summary>
    protected override async Task OnInitializedAsync() {
        await _loadAccountInfo();

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// _isLoading is set around the call. _accountInfo is replaced only when the call succeeds and
    /// HandleResponse leaves no errors; otherwise the previous value is kept.
    /// </summary>
    private async Task _loadAccountInfo() {
        _isLoading = true;

        ApiProxyResponse<GetSapAccountInfoResponse> getSapAccountInfoResponse = await StateManager.ExecApi(() => {
            return EmployeeClient.GetSapAccountInfoAsync(new GetSapAccountInfoRequest {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            });
        });

        // The dictionary is passed by ref, so the call can replace it. The null check below allows
        // for that.
        getSapAccountInfoResponse.HandleResponse(ref _sapAccountErrors);

        if (getSapAccountInfoResponse.IsSuccess) {
            if (_sapAccountErrors == null || _sapAccountErrors.Count == 0) {
                _accountInfo = getSapAccountInfoResponse.Item.SapAccountInfo;
            }
        }

        // Restores an empty object if the response carried a null SapAccountInfo, because the
        // render code dereferences _accountInfo without a check.
        _accountInfo ??= new SapAccountInfo();

        _isLoading = false;
    }

    /// <summary>
    /// Applies a cooldown before requesting a new password. Example: stored time 10:00, configured
    /// interval 5 minutes, now 10:03 gives 10:00 + 5m − 10:03 = 2 minutes, which is greater than
    /// zero, so the popup opens and no request is sent.
    /// </summary>
    private async Task _changeSapPassword() {
        _isChangingPassword = true;
        // Hides the confirmation so the password field comes back, with its loader, while the
        // request runs.
        _showConfirmationOfPasswordGeneration = false;

        DateTime nextChangeSapAccountPasswordDatetime = await PlatformStorageService.GetItem<DateTime>("nextChangeSapAccountPasswordDatetime");
        TimeSpan changingSapAccountPasswordTimeoutInterval = StateManager.ClientServerConfig.ChangingSapAccountPasswordTimeoutInterval;
        // The stored value is the moment of the last successful change (written below), so the
        // interval is added to it here to find when the next change is allowed. Both sides use
        // local DateTime.Now.
        TimeSpan timeUntilNextPasswordUpdateAvailable = nextChangeSapAccountPasswordDatetime + changingSapAccountPasswordTimeoutInterval - DateTime.Now;

        if (timeUntilNextPasswordUpdateAvailable > TimeSpan.Zero) {
            // Cleared before returning so the password field does not keep showing the loader
            // behind the popup.
            _isChangingPassword = false;

            _handleFailToUpdateSapPassword(timeUntilNextPasswordUpdateAvailable);

            return;
        }

        ApiProxyResponse<UpdateSapAccountPasswordResponse> updateSapAccountResponse = await StateManager.ExecApi(() => {
            return EmployeeClient.UpdateSapAccountPasswordAsync(new UpdateSapAccountPasswordCommand {
                EmployeeCode = StateManager.GetEmployeeCode(),
                StoreConsCode = StateManager.GetShopCode()
            });
        });

        updateSapAccountResponse.HandleResponse(ref _errors);

        if (updateSapAccountResponse.IsSuccess) {
            if (_errors == null || _errors.Count == 0) {
                _accountInfo = updateSapAccountResponse.Item.SapAccountInfo;

                // The timestamp is written only after a successful, error-free update, so a failed
                // attempt does not start the cooldown.
                await PlatformStorageService.SetItem("nextChangeSapAccountPasswordDatetime", DateTime.Now);
            }
        }

        _isChangingPassword = false;
    }

    /// <summary>
    /// The first click only shows the confirmation. _changeSapPassword is bound to its "generate"
    /// button.
    /// </summary>
    private void _generateNewPassword() {
        _showConfirmationOfPasswordGeneration = true;
    }

    private void _cancelPasswordGeneration() {
        _showConfirmationOfPasswordGeneration = false;
    }

    /// <summary>
    /// The type must be set before OpenForm so the re-render picks the matching case in
    /// _renderFormBody.
    /// </summary>
    private void _openForm(AccountsInfoFormType accountsInfoFormType) {
        _accountsInfoFormType = accountsInfoFormType;
        OpenForm();
    }

    private void _openPopup(AccountsInfoPopupType accountsInfoPopupType) {
        _accountsInfoPopupType = accountsInfoPopupType;
        OpenPopUpForm();
    }

    /// <summary>
    /// Bound to ChangePassword's OnSuccess. It switches the bottom form to the success message
    /// instead of closing it.
    /// </summary>
    private void _passwordChanged() {
        _openForm(AccountsInfoFormType.PasswordWasChanged);
    }

    /// <summary>
    /// Bound to ResetPassword's OnSubmit, which supplies the login. It builds an AccountClient on
    /// the injected HttpClient and asks for a multifactor URL for that login and the employee's
    /// phone. A transport failure or an Item.IsSuccess of false ends the flow early.
    /// </summary>
    private async Task _resetPassword(string login) {
        AccountClient accountClient = new(HttpClient);
        ApiProxyResponse<GetMultifactorUrlResponse> getMultifactorUrlResponse = await StateManager.ExecApi(() => {
            return accountClient.GetMultifactorUrlAsync(login, StateManager.Employee.Phone);
        });

        getMultifactorUrlResponse.HandleResponse(ref _errors);

        // Without a URL there is nothing to open. Close the form so the collected errors are visible.
        if (!getMultifactorUrlResponse.IsSuccess || !getMultifactorUrlResponse.Item.IsSuccess) {
            CloseForm();
            return;
        }

        // The link is handed to the platform service, which invokes SuccessCondition and
        // SuccessCallback with URLs. The success form depends on those callbacks, not on this
        // method's return.
        ExternalLink link = new() {
            Title = "Сбросить пароль",
            Url = getMultifactorUrlResponse.Item.Url,
            NavigationRules = new ExternalLinkRules(),
            SuccessCondition = (url) => {
                // The condition matches a URL that starts with the base URL plus "profile" and
                // whose query has IsPasswordReseted=true. Example: query
                // "?IsPasswordReseted=true&x=1" becomes "IsPasswordReseted=true&x=1", which yields
                // pairs (IsPasswordReseted, true) and (x, 1), so the result is true. A part
                // without '=' gets the same text as both key and value.
                Uri uri = new(url);

                return url.StartsWith($"{ClientConfig.GetBaseUrl()}profile") && uri.Query.Replace("?", "").Split('&').Select(s => new KeyValuePair<string, string>(s.Split('=').FirstOrDefault(), s.Split('=').LastOrDefault())).ToList().Any(qp => qp.Key == "IsPasswordReseted" && qp.Value == "true");
            },
            SuccessCallback = (url) => {
                // Re-checks the same URL, but maps a value of "null" to empty and looks only at
                // the first IsPasswordReseted pair. If no such pair exists, FirstOrDefault gives a
                // default pair with a null Value, which does not equal "true".
                Uri uri = new(url);

                if (url.StartsWith($"{ClientConfig.GetBaseUrl()}profile")) {
                    if (uri.Query.Replace("?", "").Split('&').Select(s => new KeyValuePair<string, string>(s.Split('=').FirstOrDefault(), s.Split('=').LastOrDefault() == "null" ? "" : s.Split('=').LastOrDefault())).ToList().FirstOrDefault(qp => qp.Key == "IsPasswordReseted").Value == "true") {
                        _openForm(AccountsInfoFormType.PasswordWasReseted);
                        // The callback runs from the external-link service rather than a Blazor
                        // event, so the re-render is requested explicitly.
                        StateHasChanged();
                    }
                }
            }
        };

        PlatformExternalLinksService.OpenUrl(link);

        // Closes the ResetPassword form as soon as the link is handed off. The success form can
        // reopen later through SuccessCallback.
        CloseForm();
    }

    /// <summary>
    /// Stores the remaining time first, because the popup body reads it when it renders.
    /// </summary>
    private void _handleFailToUpdateSapPassword(TimeSpan timeSpan) {
        _timeUntilNextChangePasswordAvailable = timeSpan;

        _openPopup(AccountsInfoPopupType.FailedToUpdateSapPassword);
    }

    /// <summary>
    /// Picks a Russian plural ending for "минут"/"секунд": "у" for numbers ending in 1 and "ы" for
    /// numbers ending in 2–4, except in 10–20. Examples: 21 gives "у" (21 &gt; 20 and 21 % 10 ==
    /// 1), 3 gives "ы", 12 gives "" because it falls in 10–20, and 5 or 0 gives "".
    /// </summary>
    private string _pluralizeEnding(int number) {
        return
            number is < 10 or > 20 && number % 10 == 1 ? "у" :
            number is < 10 or > 20 && (number % 10 == 2 || number % 10 == 3 || number % 10 == 4) ? "ы" : "";
    }

    /// <summary>
    /// Each call site has its own fixed sequence number, spread across this method and the fragment
    /// methods: page body 6–68, form body 74–95, popup body 100–117. New frames need unused, stable
    /// numbers so Blazor's diff can match them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", "Учетные данные");
        builder.AddComponentParameter(4, "Header1Caption", "Учетные данные");
        builder.AddComponentParameter(5, "Body", (RenderFragment)_renderPageBody);
        builder.CloseComponent();

        builder.AddMarkupContent(69, "\r\n");

        // Visibility comes from the base ShowForm. The content depends on _accountsInfoFormType.
        builder.OpenComponent<BottomForm>(70);
        builder.AddComponentParameter(71, "OnClose", EventCallback.Factory.Create(this, CloseForm));
        builder.AddComponentParameter(72, "ShowDialog", ShowForm);
        builder.AddComponentParameter(73, "Body", (RenderFragment)_renderFormBody);
        builder.CloseComponent();

        builder.AddMarkupContent(96, "\r\n");

        builder.OpenComponent<PopUpForm>(97);
        builder.AddComponentParameter(98, "ShowDialog", ShowPopUpForm);
        builder.AddComponentParameter(99, "Body", (RenderFragment)_renderPopupBody);
        builder.CloseComponent();
    }

    private void _renderPageBody(RenderTreeBuilder builder) {
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "container panel_light no_overflow");

        // The computer-credentials block exists only for office employees. Because _errors is
        // shown here, errors from SAP password generation and from reset also appear only in this
        // block.
        if (StateManager.Employee.IsOfficeEmployee) {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "content_body separate_bottom_light");
            builder.AddMarkupContent(10, "<h4 class=\"align_center\">\r\n                        Учетные данные компьютера\r\n                    </h4>\r\n\r\n                    ");

            builder.OpenComponent<SummaryError>(11);
            builder.AddComponentParameter(12, "Errors", _errors);
            builder.CloseComponent();

            builder.AddMarkupContent(13, "\r\n\r\n                    ");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "sap_account__password_management_buttons indent");

            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "class", "button form_control");
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openForm(AccountsInfoFormType.ChangePassword)));
            builder.AddMarkupContent(19, "\r\n                            Изменить пароль\r\n                        ");
            builder.CloseElement();

            builder.AddMarkupContent(20, "\r\n                        ");

            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "class", "button_active form_control");
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _openForm(AccountsInfoFormType.ResetPassword)));
            builder.AddMarkupContent(24, "\r\n                            Сбросить пароль\r\n                        ");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "content_body");
        builder.AddMarkupContent(27, "<h4 class=\"align_center\">\r\n                    Учетные данные SAP\r\n                </h4>\r\n\r\n                ");

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "indent");

        // Three exclusive states: a loader while loading, the summary error, or the login and
        // password.
        if (_isLoading) {
            builder.AddMarkupContent(68, "<span class=\"sap_account__loader_wrapper\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt class=\"sap_account__loader\"></span>");
        } else if (_hasSapAccountSummaryErrors) {
            builder.OpenComponent<SummaryError>(30);
            builder.AddComponentParameter(31, "Errors", _sapAccountErrors);
            builder.CloseComponent();
        } else {
            builder.OpenElement(32, "div");
            builder.AddMarkupContent(33, "<div>Логин</div>\r\n                                ");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "sap_account__login indent_half panel_dark");
            builder.AddContent(36, _accountInfo.Login);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "indent sap_account__password_container");

            // Cancel only hides the confirmation. "Generate" runs _changeSapPassword, which also
            // hides it.
            if (_showConfirmationOfPasswordGeneration) {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "indent_half sap_account__buttons_to_generate_new_pass_container");
                builder.AddMarkupContent(41, "<small class=\"text_small\"><strong>Cтарый пароль станет недействительным! Сгенерировать новый пароль?</strong></small>\r\n                                        ");

                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "indent_half sap_account__buttons_to_generate_new_pass_wrapper");

                builder.OpenElement(44, "button");
                builder.AddAttribute(45, "class", "button_active form_control sap_account__cancel_password_generation_button");
                builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _cancelPasswordGeneration));
                builder.AddMarkupContent(47, "\r\n                                                Отмена\r\n                                            ");
                builder.CloseElement();

                builder.AddMarkupContent(48, "\r\n                                            ");

                builder.OpenElement(49, "button");
                builder.AddAttribute(50, "class", "form_control sap_account__confirm_password_generation_button");
                builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _changeSapPassword));
                builder.AddMarkupContent(52, "\r\n                                                Сгенерировать\r\n                                            ");
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            } else {
                builder.AddMarkupContent(53, "<div>Пароль</div>\r\n                                    ");

                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "sap_account__password_field_with_button indent_half");

                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "sap_account__password_field");

                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "sap_account__password panel_dark");
                // The password text is blanked while a new one is being requested.
                builder.AddContent(60, _isChangingPassword ? "" : _accountInfo.Password);
                builder.CloseElement();

                if (_isChangingPassword) {
                    builder.AddMarkupContent(61, "<span class=\"sap_account__password_loader_wrapper\"><img class=\"sap_account__password_loader\" src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt></span>");
                }

                builder.CloseElement();

                builder.AddMarkupContent(62, "\r\n                                        ");

                builder.OpenElement(63, "button");
                builder.AddAttribute(64, "class", "button_active form_control sap_account__change_password_button");
                builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _generateNewPassword));
                builder.AddAttribute(66, "disabled", _hasSapAccountSummaryErrors || _isLoading || _isChangingPassword);
                builder.AddMarkupContent(67, "\r\n                                            Сгенерировать новый\r\n                                        ");
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void _renderFormBody(RenderTreeBuilder builder) {
        // Any other form type renders an empty body.
        switch (_accountsInfoFormType) {
            case AccountsInfoFormType.ChangePassword:
                builder.OpenComponent<ChangePassword>(74);
                builder.AddComponentParameter(75, "Phone", StateManager.Employee.Phone);
                builder.AddComponentParameter(76, "OnSuccess", EventCallback.Factory.Create(this, _passwordChanged));
                builder.AddComponentParameter(77, "OnClose", EventCallback.Factory.Create(this, CloseForm));
                builder.CloseComponent();
                break;

            case AccountsInfoFormType.ResetPassword:
                builder.OpenComponent<ResetPassword>(78);
                builder.AddComponentParameter(79, "OnClose", EventCallback.Factory.Create(this, CloseForm));
                builder.AddComponentParameter(80, "OnSubmit", EventCallback.Factory.Create<string>(this, _resetPassword));
                builder.AddComponentParameter(81, "Phone", StateManager.Employee.Phone);
                builder.CloseComponent();
                break;

            case AccountsInfoFormType.PasswordWasReseted:
                builder.OpenElement(82, "div");
                builder.AddAttribute(83, "class", "align_center content_body_small");
                builder.AddMarkupContent(84, "<h4 class=\"indent_bottom\">\r\n                    Пароль был успешно сброшен. Новый пароль был отправлен на ваш номер.\r\n                </h4>\r\n                ");
                builder.OpenElement(85, "button");
                builder.AddAttribute(86, "class", "button_active form_control");
                builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseForm));
                builder.AddMarkupContent(88, " Закрыть ");
                builder.CloseElement();
                builder.CloseElement();
                break;

            case AccountsInfoFormType.PasswordWasChanged:
                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "class", "align_center content_body_small");
                builder.AddMarkupContent(91, "<h4 class=\"indent_bottom\">\r\n                    Пароль пользователя был успешно изменен!\r\n                </h4>\r\n                ");
                builder.OpenElement(92, "button");
                builder.AddAttribute(93, "class", "button_active form_control");
                builder.AddAttribute(94, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseForm));
                builder.AddMarkupContent(95, " Закрыть ");
                builder.CloseElement();
                builder.CloseElement();
                break;
        }
    }

    private void _renderPopupBody(RenderTreeBuilder builder) {
        // Only one popup type has content. Any other value leaves the popup body empty.
        if (_accountsInfoPopupType != AccountsInfoPopupType.FailedToUpdateSapPassword) {
            return;
        }

        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "align_center content_body_small");

        builder.OpenElement(102, "div");
        builder.AddAttribute(103, "class", "indent_bottom");
        builder.AddMarkupContent(104, "\r\n                    Пароль уже был недавно изменен. Повторное изменение пароля будет доступно через\r\n                    <br>\r\n                    ");

        builder.OpenElement(105, "strong");
        // "%m" and "%s" print only the minutes and seconds components, not totals, so a remaining
        // time of 1h 2m 5s shows as 2 minutes 5 seconds. _pluralizeEnding receives the same
        // components.
        builder.AddContent(106, _timeUntilNextChangePasswordAvailable.ToString("%m"));
        builder.AddMarkupContent(107, " минут");
        builder.AddContent(108, _pluralizeEnding(_timeUntilNextChangePasswordAvailable.Minutes));
        builder.AddContent(109, " ");
        builder.AddContent(110, _timeUntilNextChangePasswordAvailable.ToString("%s"));
        builder.AddMarkupContent(111, " секунд");
        builder.AddContent(112, _pluralizeEnding(_timeUntilNextChangePasswordAvailable.Seconds));
        builder.CloseElement();

        builder.CloseElement();

        builder.AddMarkupContent(113, "\r\n                ");

        builder.OpenElement(114, "button");
        builder.AddAttribute(115, "class", "button_active form_control");
        builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopUpForm));
        builder.AddMarkupContent(117, " Закрыть ");
        builder.CloseElement();

        builder.CloseElement();
    }
}
