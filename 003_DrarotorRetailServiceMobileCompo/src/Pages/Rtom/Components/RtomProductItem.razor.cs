using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components;

/// <summary>
/// Строка товара в поиске и в истории клиента; нажатие передаёт товар родителю
/// </summary>
public partial class RtomProductItem : ComponentBase
{
    [Parameter]
    public RtomProductBase Item { get; set; }

    [Parameter]
    public EventCallback<RtomProductBase> OnSelectProduct { get; set; }
}
