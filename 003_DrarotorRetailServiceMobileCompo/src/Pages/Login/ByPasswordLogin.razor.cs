/*
 * Logs a user in with a login, password and employee login through the injected state manager,
 * then redirects. Edits call OnChanged, which keeps submit disabled until all three fields are
 * filled. _execLogin then shows the returned error message, or navigates to a local returnUrl and
 * falls back to the state manager's default page.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.Authorization;

namespace Drarotor.RetailService.Mobile.Components.Pages.Login;

public partial class ByPasswordLogin
{
    #region Fields

    private bool _isLoad;
    /// <summary>
    /// Starts true so the form cannot be submitted before OnChanged has seen all three values.
    /// </summary>
    private bool isSubmitDisable = true;
    private string? _loginError;

    private string? _login;
    private string? _password;
    private string? _employeeLogin;

    #endregion

    #region Properties
    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;
    [Inject]
    private IStateManager StateManager { get; set; } = default!;

    /// <summary>
    /// Авторизация по телефону
    /// </summary>
    [Parameter]
    public EventCallback ByPhone { get; set; }

    private GetTokenByPasswordQuery _query { get; set; } = new GetTokenByPasswordQuery();
    #endregion
    #region Methods

    private void OnChanged()
    {
        isSubmitDisable = string.IsNullOrEmpty(_login)
                            || string.IsNullOrEmpty(_password)
                            || string.IsNullOrEmpty(_employeeLogin);
    }
    
    private async Task _execLogin()
    {
        _isLoad = true;
        _loginError = string.Empty;
        
        var response = await StateManager.LoginByPassword(_login, _password, _employeeLogin);

        if (response.HasError)
        {
            _loginError = response.Message;
        }
        else
        {
            // A missing or non-local returnUrl is replaced by the default page, so only addresses
            // under the app's base URI are followed.
            if (!NavigationManager.TryGetQueryString<string>("returnUrl", out var path) || !_isLocalUrl(path))
            {
                path = StateManager.DefaultPage;
            }
            // Navigates without a full page reload and replaces the current history entry instead
            // of adding one.
            NavigationManager.NavigateTo(path, false, true);
        }
        _isLoad = false;
        await InvokeAsync(StateHasChanged);
    }

    private bool _isLocalUrl(string? url)
    {
        if (url == null)
        {
            return false;
        }
        var baseUri = new Uri(NavigationManager.BaseUri);
        return Uri.TryCreate(baseUri, url, out var target) && baseUri.IsBaseOf(target);
    }

    #endregion

}
