/*
 * Renders the phone-number login page. Submitting a complete number first checks it against the
 * account API, then asks for a one-time code, then opens a bottom dialog where the code is entered
 * and exchanged for a user token through StateManager. A per-phone dictionary of next-allowed send
 * times, together with one cancellation token source, throttles code requests and changes the
 * submit caption while a delay runs. A link can swap the phone form for a password login
 * component, which can switch back. After a successful login the page navigates to the returnUrl
 * query value or the default page, replacing the current history entry.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Shared;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Authorization;
using Drarotor.RetailService.Mobile.Domain.MobileId;

namespace Drarotor.RetailService.Mobile.Components.Pages.Login;

[Route("/login")]
[Layout(typeof(EmptyLayout))]
public class Index : ShellNavigationPageBase
{
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    [Inject]
    private HttpClient HttpClient { get; set; }
        
    /// <summary>
    /// Passed to the EditForm as its model, but MobilePhone is written only by OnChanged, not by
    /// input binding.
    /// </summary>
    private AuthorizationQuery _query { get; set; } = new AuthorizationQuery();
    /// <summary>
    /// Serves both as the input mask and as the completeness test: the masked value is complete
    /// only when it has exactly this many characters (18), so the submit stays disabled until every
    /// X is filled.
    /// </summary>
    private readonly string _mask = "+7 (XXX) XXX-XX-XX";
    bool isSubmitDisable = true;
    private bool _isLoad = false;
    private string _loginError;
    private string _sendCodeError;
    private string _guid;
    private string _employeeCode;
    /// <summary>
    /// Keyed by the formatted phone string, holding the local time before which no new code is
    /// requested for that phone. Entries are only overwritten, never removed, so returning to an
    /// earlier phone brings back its countdown.
    /// </summary>
    private Dictionary<string, DateTime> _nextAvailableCodeSending = new Dictionary<string, DateTime>();
    private bool _byPassword;
    private bool _showAlternativeLoginMethod;
    private Dictionary<string, List<string>> _errors;
    private AccountClient _accountClient;
    /// <summary>
    /// True while a throttle delay is running. The render uses it only for the button caption; the
    /// disabled state comes from isSubmitDisable.
    /// </summary>
    bool _isButtonNotAvailable { get; set; }
    /// <summary>
    /// Belongs to the current throttle delay; each new delay cancels the previous one first, so
    /// only one timer can reset the flag.
    /// </summary>
    private CancellationTokenSource _sendButtonAvailabilityCancellationTokenSource;

    protected override async Task OnInitializedAsync()
    {
        _showAlternativeLoginMethod = StateManager.ClientServerConfig.ShowAlternativeLoginMethod;
        _accountClient = new AccountClient(HttpClient);
        await base.OnInitializedAsync();
    }

    void OnChanged(ChangeEventArgs ev)
    {
        _query.MobilePhone = (string)ev.Value;
        
        // A null phone gives null != 18, so the submit stays disabled.
        isSubmitDisable = _query.MobilePhone?.Length != _mask.Length;

        if (!isSubmitDisable)
        {
            // Runs only for a complete number and re-applies any pending throttle recorded for
            // that exact phone.
            _unlockSendButton(_query.MobilePhone);
        }
    }

    private void _setByPhone()
    {
        _byPassword = false;
    }

    private void _setNextAvailableCodeSending(string phone, TimeSpan ts)
    {
        // Cancels the old timer so it cannot clear _isButtonNotAvailable while this new delay is
        // still running.
        _sendButtonAvailabilityCancellationTokenSource?.Cancel();
            
        // For example, a 60-second wait requested at 10:00:00 stores 10:01:00.
        _nextAvailableCodeSending[phone] = DateTime.Now.Add(ts);

        _sendButtonAvailabilityCancellationTokenSource = new CancellationTokenSource();
            
        // Not awaited, so the delay runs in the background; the flag is still set synchronously
        // before its first await.
        _lockSendButtonForGivenTime(ts, _sendButtonAvailabilityCancellationTokenSource.Token);
    }

    private void _unlockSendButton(string phone)
    {
        _sendButtonAvailabilityCancellationTokenSource?.Cancel();
            
        // Cleared first, so a phone with no pending deadline shows the normal caption at once.
        _isButtonNotAvailable = false;

        // For example, with a deadline of 10:01:00 and a current time of 10:00:40, the button is
        // locked again for the remaining 20 seconds.
        if (_nextAvailableCodeSending.TryGetValue(phone, out DateTime value) && value > DateTime.Now)
        {
            _sendButtonAvailabilityCancellationTokenSource = new CancellationTokenSource();
                
            _lockSendButtonForGivenTime(value - DateTime.Now,
                _sendButtonAvailabilityCancellationTokenSource.Token);
        }
    }

    private async Task _lockSendButtonForGivenTime(TimeSpan ts, CancellationToken cancellationToken)
    {
        _isButtonNotAvailable = true;
            
        // On cancellation Task.Delay throws, so a cancelled timer skips the lines below and
        // neither clears the flag nor re-renders.
        await Task.Delay(ts, cancellationToken);
            
        _isButtonNotAvailable = false;
            
        // Goes through InvokeAsync because the code after the delay may not resume on the
        // renderer's synchronization context.
        await InvokeAsync(StateHasChanged);
    }

    private async Task _usePhoneToLogin()
    {
        if (string.IsNullOrEmpty(_query.MobilePhone))
            return;

        // Replaces the button with the loader until the flow ends.
        _isLoad = true;
        _loginError = string.Empty;

        // Empty when the number is unknown or the check call failed; both cases end the flow.
        _employeeCode = await _сheckPhone(_query.MobilePhone);

        if (!string.IsNullOrEmpty(_employeeCode))
        {
            // A code is requested only when the phone has no deadline or its deadline has passed.
            // Otherwise the dialog reopens with no new request, so a code sent earlier can still
            // be entered.
            if (!_nextAvailableCodeSending.ContainsKey(_query.MobilePhone)
                || _nextAvailableCodeSending[_query.MobilePhone] < DateTime.Now)
            {
                MobileIdAuthorizeCode resp = await _sendCode(_query.MobilePhone);

                // The generic message is used only when there is no response and no collected
                // errors; collected errors appear in the SummaryError block.
                if (resp is null && (_errors is null || _errors.Count == 0))
                    _loginError = "Произошла ошибка при отправке кода";
                else if (resp?.IsSuccess == true)
                {
                    // The wait comes from the server response and drives both the stored deadline
                    // and the caption timer.
                    _setNextAvailableCodeSending(_query.MobilePhone,
                        resp.TimeUntilNextRequestForCodeAvailable);

                    _guid = resp.Guid;
                }

                // Only _loginError keeps the dialog closed here; entries in _errors do not.
                if (string.IsNullOrEmpty(_loginError))
                    _openConfirmationCodeForm();
            }
            else
            {
                _openConfirmationCodeForm();
            }
        }

        // Reset on every path past the empty-phone guard, including an unknown phone.
        _isLoad = false;
    }

    private void _openConfirmationCodeForm()
    {
        // Clears the error left by a previous code attempt before the dialog shows.
        _sendCodeError = null;

        OpenForm();
    }

    private async Task _sendConfirmationCode(string code)
    {
        // Uses the guid from the last successful send and the employee code from the latest check.
        UserToken result = await StateManager.Login(_guid, _query.MobilePhone, _employeeCode, code);

        if (result.HasError)
        {
            _sendCodeError = result.Message;
        }
        else
        {
            // Falls back to the default page when the query has no returnUrl.
            if (!NavigationManager.TryGetQueryString("returnUrl", out string redirectUrl))
                redirectUrl = StateManager.DefaultPage;

            NavigationManager.NavigateTo(redirectUrl, false, true);
        }
    }

    private async Task<string> _сheckPhone(string phone)
    {
        // The device guid is sent with the phone. ExecApi's result exposes IsSuccess and Item.
        var resp = await StateManager.ExecApi(() => _accountClient.CheckPhoneAsync(phone, PlatformDeviceService.GetDeviceGuid()));

        if (resp.IsSuccess)
        {
            // A successful call with an empty item means no employee matches; the message is set
            // and the empty value is returned so the caller stops.
            if(string.IsNullOrEmpty(resp.Item))
                _loginError = $"Сотрудник по данному номеру не найден";
            
            return resp.Item;
        }

        // Replaces any earlier errors with a single summary entry.
        _errors = new Dictionary<string, List<string>>
        {
            { "summary", ["Произошла ошибка при проверке телефона"] }
        };

        return string.Empty;
    }

    private async Task<MobileIdAuthorizeCode> _sendCode(string phone)
    {
        // HandleResponse is given this variable and _errors by ref; the caller treats a null
        // result as a failed send.
        MobileIdAuthorizeCode responseResult = null;

        (await StateManager.ExecApi(
                () => _accountClient.GetMobileIdAuthorizeCodeAsync(new MobileIdAuthorizeCodeCommand { Phone = phone })))
            .HandleResponse(ref responseResult, ref _errors);
        
        return responseResult;
    }

    /// <summary>
    /// The render tree is built by hand. Sequence numbers are fixed constants that Blazor's diffing
    /// uses to match frames, so keep them unique and stable when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", false);
        builder.AddComponentParameter(2, "TopHeaderCaption", "Войдите в приложение");
        builder.AddComponentParameter(3, "Header2Caption", "Войдите в приложение");
        builder.AddComponentParameter(4, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(5, "div");
            body.AddAttribute(6, "class", "container");

            body.OpenComponent<SummaryError>(7);
            body.AddComponentParameter(8, "Errors", _errors);
            body.CloseComponent();

            body.OpenElement(9, "div");
            body.AddAttribute(10, "class", "panel_light content_body indent");

            // _byPassword decides whether the phone form or the password component is shown.
            if (!_byPassword)
            {
                body.OpenComponent<EditForm>(11);
                body.AddComponentParameter(12, "Model", _query);
                body.AddComponentParameter(13, "OnValidSubmit",
                    EventCallback.Factory.Create<EditContext>(this, _usePhoneToLogin));
                body.AddComponentParameter(14, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenElement(15, "div");
                    form.AddAttribute(16, "class", "form_control indent");
                    form.AddMarkupContent(17, "<span class=\"input_header\">Номер телефона</span>");

                    form.OpenComponent<MaskedInput>(18);
                    form.AddComponentParameter(19, "Mask", _mask);
                    form.AddComponentParameter(20, "Placeholder", _mask);
                    form.AddComponentParameter(21, "Type", "tel");
                    form.AddComponentParameter(22, "OnChanged",
                        EventCallback.Factory.Create<ChangeEventArgs>(this, OnChanged));
                    form.CloseComponent();

                    form.CloseElement();

                    form.OpenElement(23, "div");
                    form.AddAttribute(24, "class", "indent");

                    if (!_isLoad)
                    {
                        form.OpenElement(25, "button");
                        form.AddAttribute(26, "type", "submit");
                        // A boolean attribute value; Blazor omits the attribute when it is false.
                        form.AddAttribute(27, "disabled", isSubmitDisable);
                        form.AddAttribute(28, "class", "button button_active form_control");
                        // The caption switches while a throttle delay runs, because a submit then
                        // only reopens the dialog instead of sending a code.
                        form.AddContent(29, _isButtonNotAvailable ? "Ввести код" : "Отправить код");
                        form.CloseElement();

                        if (_showAlternativeLoginMethod)
                        {
                            form.OpenElement(30, "div");
                            form.AddAttribute(31, "class", "align_center indent_half align_center");

                            form.OpenElement(32, "span");
                            form.AddAttribute(33, "class", "button button_small button_link touch");
                            form.AddAttribute(34, "onclick",
                                EventCallback.Factory.Create<MouseEventArgs>(this, () => { _byPassword = true; }));
                            form.AddMarkupContent(35, "Телефон не подходит?");
                            form.CloseElement();

                            form.CloseElement();
                        }
                    }
                    else
                    {
                        // Shown in place of the button and the alternative-method link while
                        // _isLoad is set.
                        form.AddMarkupContent(36, "<div class=\"align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\" alt></div>");
                    }

                    form.CloseElement();

                    if (!string.IsNullOrWhiteSpace(_loginError))
                    {
                        form.OpenElement(37, "h6");
                        form.AddAttribute(38, "class", "content_header panel_error indent");
                        form.AddContent(39, _loginError);
                        form.CloseElement();
                    }

                    // Static consent notice, rendered below the phone form in every state.
                    form.AddMarkupContent(40, "<div class=\"content_header text_description align_center\"><small>Нажимая на кнопку \"Войти\", вы соглашаетесь <a href=\"https://www.company.example/documents/privacy-policy.html\">с политикой конфиденциальности</a></small></div>");
                }));
                body.CloseComponent();
            }
            else
            {
                body.OpenComponent<ByPasswordLogin>(41);
                body.AddComponentParameter(42, "ByPhone", EventCallback.Factory.Create(this, _setByPhone));
                body.CloseComponent();
            }

            body.CloseElement();
            body.CloseElement();

            body.OpenComponent<BottomForm>(43);
            body.AddComponentParameter(44, "OnClose", EventCallback.Factory.Create(this, CloseForm));
            body.AddComponentParameter(45, "ShowDialog", ShowForm);
            body.AddComponentParameter(46, "Body", (RenderFragment)(dialog =>
            {
                // ShowForm comes from the base page, so the dialog content is built only while the
                // form is open.
                if (ShowForm)
                {
                    dialog.OpenComponent<EnterCodeLogin>(47);
                    dialog.AddComponentParameter(48, "Error", _sendCodeError);
                    dialog.AddComponentParameter(49, "NextResendCodeDt",
                        _nextAvailableCodeSending.TryGetValue(_query.MobilePhone, out DateTime next) ? next : DateTime.Now);
                    // A resend runs the whole phone flow again, including the phone check and the
                    // throttle test.
                    dialog.AddComponentParameter(50, "OnResendCode", EventCallback.Factory.Create(this, _usePhoneToLogin));
                    dialog.AddComponentParameter(51, "OnEnterCode",
                        EventCallback.Factory.Create<string>(this, _sendConfirmationCode));
                    dialog.CloseComponent();
                }
            }));
            body.CloseComponent();
        }));
        builder.CloseComponent();

        // Rendered as a sibling after the header component, outside its body.
        builder.OpenComponent<ErrorForm>(52);
        builder.CloseComponent();
    }
}
