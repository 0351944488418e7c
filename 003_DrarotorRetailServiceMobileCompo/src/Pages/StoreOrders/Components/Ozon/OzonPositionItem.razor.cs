/*
 * Handles edits to one Ozon order position and reports every change to the parent through
 * OnChanged. Turning availability on marks the item Available and in stock locally. Turning it off
 * hands the item to OpenFormStatus so the parent can collect a status, and the item is not
 * modified here. _setUin stores an entered UIN the same way.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components.Ozon
{
    public partial class OzonPositionItem : ComponentBase
    {
        [Inject] protected INotifierService NotifierService { get; set; } = null!;
        [Inject] public IStateManager StateManager { get; set; } = null!;

        [Parameter] public OzonOrderPositionDto Item { get; set; } = null!;
        [Parameter] public StoreOrderStateEnum? StoreOrderState { get; set; }
        [Parameter] public EventCallback<OzonOrderPositionDto> OpenFormStatus { get; set; }
        [Parameter] public StoreOrderConstantsDto StoreOrderConstants { get; set; } = null!;
        [Parameter] public string OrderNum { get; set; } = null!;
        [Parameter] public EventCallback OnChanged { get; set; }
        [Parameter] public bool IsNewOrder { get; set; }

        private void _setState(bool val)
        {
            // A false value leaves Item unchanged and lets the parent's status form decide the
            // status.
            if (!val)
            {
                OpenFormStatus.InvokeAsync(Item);
            }
            else
            {
                Item.Status = StatusOrderEnum.Available;
                Item.InStock = val;
            }

            // This runs for both branches, so the parent re-reads the item after any toggle.
            OnChanged.InvokeAsync();
        }

        private void _setUin(string uin)
        {
            Item.Uin = uin;
            OnChanged.InvokeAsync();
        }

    }
}
