using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Экран ошибки соединения с кнопкой повтора
/// </summary>
public partial class ConnectionError : ComponentBase
{
    [Parameter]
    public EventCallback Refresh { get; set; }
}
