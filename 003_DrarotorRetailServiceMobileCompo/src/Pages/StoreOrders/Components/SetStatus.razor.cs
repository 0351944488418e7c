/*
 * Lets the user choose a status, and possibly a message, for one order position, then writes the
 * choice back to that position. The selection is first copied into _selectedStatus and _message.
 * It changes only locally until _save copies it onto OrderPosition and raises OnSaved. The message
 * placeholder follows the current selection.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components
{
    public partial class SetStatus : ComponentBase
    {
        private StatusOrderEnum? _selectedStatus;
        private string? _message;
        private string? _messagePlaceholder;

        [Inject] protected INotifierService NotifierService { get; set; } = null!;

        [Inject] public IStateManager StateManager { get; set; } = null!;

        [Parameter] public OrderPositionDto? OrderPosition { get; set; }
        [Parameter] public Dictionary<StatusOrderEnum, string> StatusOrderTypes { get; set; } = null!;
        [Parameter] public EventCallback OnSaved { get; set; }
        [Parameter] public string? OrderNum { get; set; }

        protected override void OnInitialized()
        {
            // OrderPosition is required here. The local copies mean that cancelling without _save
            // leaves the position untouched.
            _selectedStatus = OrderPosition!.StatusOrder;
            _message = OrderPosition.Message;
            _setMessagePlaceholder();
            base.OnInitialized();
        }

        /// <summary>
        /// A selected Available status gives "panel_success", any other selected status gives
        /// "panel_error", and unselected items give "panel_light_alt".
        /// </summary>
        private string _classSelectedItem(StatusOrderEnum status) =>
            _selectedStatus == status
                ? status == StatusOrderEnum.Available
                    ? "panel_success"
                    : "panel_error"
                : "panel_light_alt";

        private void _setStatus(StatusOrderEnum checkedValue)
        {
            _selectedStatus = checkedValue;
            _setMessagePlaceholder();
        }

        private async Task _save()
        {
            OrderPosition!.StatusOrder = _selectedStatus;
            // Saving through this form always clears InStock and marks the status as set by the
            // user.
            OrderPosition.InStock = false;
            OrderPosition.IsUserEditedStatus = true;
            
            // The message is written only for NotAvailable or NotEnough. For other statuses the
            // position keeps its previous Message.
            if (_statusWithMessage())
                OrderPosition.Message = _message;
            
            await OnSaved.InvokeAsync();
        }

        private void _setMessagePlaceholder() => _messagePlaceholder = StoreOrderHelper.GetStatusMessageTitle(_selectedStatus);

        /// <summary>
        /// Save stays disabled until some status is chosen, so _save never writes a null status
        /// from a fresh selection.
        /// </summary>
        private bool _disableSave() => _selectedStatus is null;
        private bool _statusWithMessage() => _selectedStatus == StatusOrderEnum.NotAvailable || _selectedStatus == StatusOrderEnum.NotEnough;
    }
}
