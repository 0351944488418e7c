/*
 * Blazor component that asks for a client's email and mailing consent, sends them through the API
 * client, and then shows a success message or a summary error in place of the form. OnInitialized
 * fills a command with the shop and employee codes from the state manager and the client id from
 * ClientInfo. Key presses and checkbox toggles run _onChanged to recompute whether saving is
 * blocked. _save calls the API and lets HandleResponse fill _errors, and the outcome sets
 * _emailFormState. BuildRenderTree reads that state to pick which section to draw, and the close
 * button is drawn in every state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components;

public class RtomRequestClientEmail : ComponentBase
{
    /// <summary>
    /// Mirrors the consent checkbox and starts checked; clearing it blocks saving even when an
    /// email is entered.
    /// </summary>
    private bool _emailNotificationsEnabled = true;
    /// <summary>
    /// Single command built once per component; the email input writes straight into its Email
    /// property, and _save sends it.
    /// </summary>
    private RtomSetEmailToDiscountCommand _command;
    /// <summary>
    /// Filled by HandleResponse after each save and passed to FieldError and SummaryError; a null
    /// value after a save counts as success.
    /// </summary>
    private Dictionary<string, List<string>> _errors;
    /// <summary>
    /// Decides which section BuildRenderTree draws; only _save moves it away from Open.
    /// </summary>
    private EmailFormState _emailFormState = EmailFormState.Open;
    private bool _isDisableSave;

    [Inject]
    private RtomClient ApiClient { get; set; }

    [Inject]
    private IStateManager StateManager { get; set; }

    [Inject]
    protected INotifierService NotifierService { get; set; }

    [Parameter]
    public RtomClientInfo ClientInfo { get; set; }

    [Parameter]
    public EventCallback OnClose { get; set; }

    protected override void OnInitialized()
    {
        _command = new RtomSetEmailToDiscountCommand()
        {
            StoreConsCode = StateManager.GetShopCode(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            ClientId = ClientInfo.ClientId
        };

        // Sets the initial button state: unless the command already holds an email, saving starts
        // disabled.
        _onChanged();

        base.OnInitialized();
    }

    private void _onChanged()
    {
        // Example: Email "a@b" with consent checked gives false, so the button is enabled; an
        // empty Email or unchecked consent gives true.
        _isDisableSave = string.IsNullOrEmpty(_command?.Email) || _emailNotificationsEnabled == false;
    }

    private async Task _save()
    {
        NotifierService.ShowLoader();
        (await StateManager
            .ExecApi(async () => await ApiClient.SetEmailAsync(_command)))
            .HandleResponse(ref _errors);
        // When errors come back without a "summary" key, the state stays Open, so the form remains
        // and FieldError shows the Email field errors.
        if (_errors == null)
        {
            _emailFormState = EmailFormState.Success;
            // Writes the saved email back into the ClientInfo parameter object.
            ClientInfo.Email = _command.Email;
        }
        else if (_errors.ContainsKey("summary"))
        {
            _emailFormState = EmailFormState.HasSummaryError;
        }

        NotifierService.HideLoader();
    }

    private void _toggleNotifications()
    {
        // Flips the field instead of reading the event value, so it relies on each change event
        // matching one click.
        _emailNotificationsEnabled = !_emailNotificationsEnabled;
        _onChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no client, nothing is rendered at all, including the close button.
        if (ClientInfo == null)
        {
            return;
        }

        var isSuccess = _emailFormState == EmailFormState.Success;

        // Sequence numbers are fixed literals for each source position, which lets the renderer
        // diff frames correctly even when branches change.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small");
        builder.AddMarkupContent(2, "<h4 class=\"align_center\">Украшение в подарок за email!</h4>\r\n        ");
        builder.AddMarkupContent(3, "<div class=\"content_body_small outside_image_container\"><div class=\"outside_image_container\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/rtom_input_email.png\" style=\"width: 100%\"></div></div>");

        if (_emailFormState == EmailFormState.Open)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "content_body_small");
            builder.AddMarkupContent(6, "<div class=\"align_justify\">\r\n                    Клиент получит подарок, указав электронную почту и дав согласие на рассылку.\r\n                    После положите любое подарочное украшение в корзину, цена обнулится автоматически.\r\n                </div>\r\n                ");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "form_control indent_half");
            builder.AddMarkupContent(9, "<span class=\"input_header\">Email</span>\r\n                    ");
            builder.OpenElement(10, "input");
            builder.AddAttribute(11, "type", "text");
            // In the browser, input fires before keyup, so by the time _onChanged runs, the binder
            // has already stored the new text.
            builder.AddAttribute(12, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, _onChanged));
            builder.AddAttribute(13, "value", BindConverter.FormatValue(_command.Email));
            builder.AddAttribute(14, "oninput", EventCallback.Factory.CreateBinder(this, value => _command.Email = value, _command.Email));
            // Marks value as updated by the oninput binder, so the renderer keeps the typed text
            // in step with _command.Email.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n                    ");
            builder.OpenComponent<FieldError>(16);
            builder.AddComponentParameter(17, "Errors", _errors);
            builder.AddComponentParameter(18, "FieldName", "Email");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(19, "\r\n                ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "indent_half");
            builder.OpenElement(22, "label");
            builder.OpenElement(23, "input");
            builder.AddAttribute(24, "type", "checkbox");
            builder.AddAttribute(25, "checked", _emailNotificationsEnabled);
            builder.AddAttribute(26, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, _toggleNotifications));
            builder.CloseElement();
            builder.AddMarkupContent(27, "\r\n                        ");
            builder.AddMarkupContent(28, "<span>Клиент согласен на рассылку по e-mail</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "content_body_small");
            builder.OpenElement(31, "button");
            builder.AddAttribute(32, "class", "button_active form_control");
            builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _save));
            // Bound to the flag that _onChanged computes; the re-render after each event callback
            // refreshes it.
            builder.AddAttribute(34, "disabled", _isDisableSave);
            builder.AddMarkupContent(35, "<span class=\"text_overflow\">\r\n                        Подтвердить и получить скидку\r\n                    </span>");
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (isSuccess)
        {
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "content_body_small");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "align_justify");
            builder.AddMarkupContent(40, "<span>Поздравляем! Почта </span>\r\n                    ");
            builder.OpenElement(41, "span");
            builder.AddAttribute(42, "class", "text_success");
            builder.AddContent(43, _command.Email);
            builder.CloseElement();
            builder.AddMarkupContent(44, "\r\n                    ");
            builder.OpenElement(45, "span");
            builder.AddMarkupContent(46, "успешно привязана к пользователю: ");
            builder.AddContent(47, ClientInfo.LastName);
            builder.AddContent(48, " ");
            builder.AddContent(49, ClientInfo.FirstName);
            builder.AddContent(50, " ");
            builder.AddContent(51, ClientInfo.MiddleName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (_emailFormState == EmailFormState.HasSummaryError)
        {
            builder.OpenComponent<SummaryError>(52);
            builder.AddComponentParameter(53, "Errors", _errors);
            builder.CloseComponent();
        }

        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "content_body_small");
        builder.OpenElement(56, "button");
        // On success, the close button gets the active style and its label changes, so it acts as
        // the step forward.
        builder.AddAttribute(57, "class", "form_control " + (isSuccess ? "button_active" : ""));
        // Just raises OnClose; closing or moving on is left to the parent.
        builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClose.InvokeAsync()));
        builder.OpenElement(59, "span");
        builder.AddAttribute(60, "class", "text_overflow");
        builder.AddContent(61, isSuccess ? "Далее" : "Закрыть");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Outcome states of the form; Open is both the starting state and the state after a save that
    /// returns only field errors.
    /// </summary>
    private enum EmailFormState
    {
        Open,
        Success,
        HasSummaryError
    }
}
