/*
 * Builds a two-step password reset form by hand as a render tree. In the first step the user types
 * a login, and Continue calls CanUserResetPassword, which asks the server through
 * StateManager.ExecApi whether that login may be reset for the Phone parameter. On success
 * _loginChecked flips and the form re-renders as a confirmation, where Reset passes the login to
 * the parent through OnSubmit and Cancel returns to the first step. Server and request errors
 * reach the SummaryError component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Mobile.Components.Pages.AccountsInfo;
public class ResetPassword : ComponentBase
{
    /// <summary>
    /// False shows the login entry step and true shows the confirmation step; only the server check
    /// and the Cancel button set it.
    /// </summary>
    private bool _loginChecked;
    /// <summary>
    /// Bound to the input in the first step and shown as read-only text in the second.
    /// </summary>
    private string _login;

    [Parameter]
    public EventCallback OnClose { get; set; }

    [Parameter]
    public EventCallback<string> OnSubmit { get; set; }

    [Parameter]
    [EditorRequired]
    public string Phone { get; set; }

    [Inject]
    protected INotifierService NotifierService { get; set; }

    /// <summary>
    /// Used to build a new AccountClient for each server check.
    /// </summary>
    [Inject]
    private HttpClient HttpClient { get; set; }

    [Inject]
    protected IStateManager StateManager { get; set; }

    [Inject]
    private NavigationManager _navigationManager { get; set; }

    /// <summary>
    /// Passed to SummaryError on every render; CanUserResetPassword may replace this instance with
    /// the server's dictionary instead of filling it.
    /// </summary>
    private Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

    /// <summary>
    /// Each sequence number belongs to a fixed position in the code so render diffing stays stable;
    /// keep them unique and increasing when adding frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small fade_in_on_appear");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "align_center");
        builder.AddMarkupContent(4, "<h4 class=\"indent_bottom\">Сброс пароля</h4>");
        if (_loginChecked)
        {
            builder.AddMarkupContent(5, "<h4 class=\"indent_bottom\">Вы уверены, что хотите сбросить свой пароль?</h4>");
        }

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "indent");
        builder.OpenComponent<SummaryError>(8);
        builder.AddComponentParameter(9, "Errors", _errors);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(10, "\r\n    ");

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "content_body_small");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "form_control indent_bottom");
        if (_loginChecked)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "align_center");
            builder.AddMarkupContent(17, "Пароль для логина ");
            builder.AddContent(18, _login);
            builder.AddMarkupContent(19, " будет сброшен. Новый пароль будет отправлен на ваш номер телефон.");
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(20, "<span class=\"input_header\">Логин</span>\r\n                ");
            builder.OpenElement(21, "input");
            builder.AddAttribute(22, "type", "text");
            builder.AddAttribute(23, "value", BindConverter.FormatValue(_login));
            // The binder updates _login on every keystroke, so the disabled state of Continue
            // follows the text as it is typed.
            builder.AddAttribute(24, "oninput", EventCallback.Factory.CreateBinder(this, value => _login = value, _login));
            // Marks value as the attribute that the oninput handler updates, so the renderer keeps
            // the browser input and _login in step.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }
        builder.CloseElement();

        if (_loginChecked)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row");

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col_6");
            builder.OpenElement(29, "button");
            builder.AddAttribute(30, "class", "button_active form_control");
            // Cancel only returns to the login step; _login and _errors are kept, so the earlier
            // text reappears in the input.
            builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _loginChecked = false));
            builder.AddMarkupContent(32, " Отмена ");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(33, "\r\n                ");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "col_6");
            builder.OpenElement(36, "button");
            builder.AddAttribute(37, "class", "form_control");
            builder.AddAttribute(38, "disabled", string.IsNullOrEmpty(_login));
            // Hands the checked login to the parent; this component performs no reset itself.
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSubmit.InvokeAsync(_login)));
            builder.AddMarkupContent(40, " Сбросить ");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(41, "button");
            builder.AddAttribute(42, "class", "form_control button_active");
            builder.AddAttribute(43, "disabled", string.IsNullOrEmpty(_login));
            // Disabled while the login is empty; after the awaited check completes, Blazor
            // re-renders with the new step or the errors.
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await CanUserResetPassword(_login)));
            builder.AddMarkupContent(45, " Продолжить ");
            builder.CloseElement();

            builder.AddMarkupContent(46, "\r\n            ");

            builder.OpenElement(47, "button");
            builder.AddAttribute(48, "class", "form_control button indent");
            // Closing is left to the parent through OnClose.
            builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnClose.InvokeAsync()));
            builder.AddMarkupContent(50, " Закрыть ");
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Has three outcomes: an item with IsSuccess moves to confirmation, an item without it shows
    /// its Errors, and a null response or null item adds a generic summary error. resp.IsSuccess
    /// itself is not consulted.
    /// </summary>
    private async Task CanUserResetPassword(string login)
    {
        try
        {
            // The loader is shown before any work and hidden in finally, so an exception from the
            // client or ExecApi still hides it.
            NotifierService.ShowLoader();
            // Clears earlier messages so a retry does not show stale errors.
            _errors.Clear();


            var accountClient = new AccountClient(HttpClient);

            var resp = await StateManager.ExecApi(() => accountClient.CanUserResetPasswordAsync(login, Phone));
            if(resp?.Item != null && resp.Item?.IsSuccess == true)
            {
                _loginChecked = true;
            }
            else if(resp?.Item != null)
            {
                // Takes the server's dictionary as the new instance rather than copying entries
                // into the existing one.
                _errors = resp.Item.Errors;
                _loginChecked = false;
            }
            else
            {
                // The dictionary was cleared at the start of this call, so this single "summary"
                // entry is the only one.
                _errors.Add("summary", new List<string> { "Ошибка при выполнении запроса" });
                _loginChecked = false;
            }
        }
        finally
        {
            NotifierService.HideLoader();
        }
    }
}
