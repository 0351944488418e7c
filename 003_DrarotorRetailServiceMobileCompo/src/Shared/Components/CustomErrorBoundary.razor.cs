using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Граница ошибок: неперехваченная ошибка отправляется на сервер, вместо содержимого показывается
/// сообщение с кнопкой возврата к работе.
/// </summary>
public partial class CustomErrorBoundary : ErrorBoundary
{
    [Inject]
    private IStateManager StateManager { get; set; }

    protected override Task OnErrorAsync(Exception exception)
    {
        StateManager.SendUnhandleError(exception);
        return base.OnErrorAsync(exception);
    }
}
