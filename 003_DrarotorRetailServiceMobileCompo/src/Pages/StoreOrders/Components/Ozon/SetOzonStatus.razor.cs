/*
 * Lets the user pick a status for one Ozon order position, with a free-text message for the Reject
 * and Exception statuses, and writes the choice back into the position. OnInitialized seeds the
 * selected status and message from OrderPosition. Each tile click changes _selectedStatus and
 * refreshes the input placeholder from StoreOrderHelper. The render reads the selection to decide
 * tile styling, the checkmark, whether the message input appears and whether Apply is enabled.
 * _save changes the OrderPosition object in place and then raises OnSaved with no value, so the
 * parent sees the result only through its own reference to that object.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components.Ozon
{
    public class SetOzonStatus : ComponentBase
    {
        [Inject] public INotifierService NotifierService { get; set; }
        [Inject] public IStateManager StateManager { get; set; }

        [Parameter] public OzonOrderPositionDto OrderPosition { get; set; }
        [Parameter] public Dictionary<StatusOrderEnum, string> StatusOrderTypes { get; set; }
        [Parameter] public EventCallback OnSaved { get; set; }
        [Parameter] public string OrderNum { get; set; }

        /// <summary>
        /// Null means nothing is selected yet, which keeps Apply disabled.
        /// </summary>
        private StatusOrderEnum? _selectedStatus;
        private string _message;
        private string _messagePlaceholder;

        protected override void OnInitialized()
        {
            // Seeding from the position means reopening the form shows the status and message
            // already stored.
            _selectedStatus = OrderPosition.Status;
            _message = OrderPosition.Message;
            _setMessagePlaceholder();

            base.OnInitialized();
        }

        /// <summary>
        /// Example: if Reject is selected, the Reject tile gets panel_error and every other tile
        /// keeps panel_light_alt; a selected Success would get panel_success.
        /// </summary>
        private string _classSelectedItem(StatusOrderEnum status)
        {
            var result = "panel_light_alt";

            if (status == _selectedStatus)
            {
                result = status == StatusOrderEnum.Success ? "panel_success" : "panel_error"; 
            }

            return result;
        }

        private void _setStatus(StatusOrderEnum checkedValue)
        {
            // The placeholder depends on the status, so it is refreshed on every selection.
            _selectedStatus = checkedValue;
            _setMessagePlaceholder();
        }

        private async Task _save()
        {
            OrderPosition.Status = _selectedStatus;
            // InStock is cleared on every save, whatever status was chosen.
            OrderPosition.InStock = false;

            // For statuses other than Reject or Exception the position keeps its previous Message
            // unchanged.
            if (_statusWithMessage())
            {
                OrderPosition.Message = _message;
            }
            
            await OnSaved.InvokeAsync();
        }

        private void _setMessagePlaceholder()
        {
            _messagePlaceholder = StoreOrderHelper.GetStatusMessageTitle(_selectedStatus);
        }

        private bool _disableSave()
        {
            return !_selectedStatus.HasValue;
        }
        
        private bool _statusWithMessage()
        {
            // A null selection matches neither pattern, so it yields false.
            return _selectedStatus is StatusOrderEnum.Reject or StatusOrderEnum.Exception;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");

            if (OrderPosition != null)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "style", "margin-bottom: 130px");
                builder.AddMarkupContent(4, "<h4 class=\"align_center\">Выберите статус</h4> <div class=\"separate_bottom_light indent\"></div> ");

                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "content_body_small indent_bottom");

                // Success is filtered out, so no Success tile is ever shown and a Success status
                // seeded from the position leaves no tile marked; StatusOrderTypes must not be
                // null.
                foreach (var item in StatusOrderTypes.Where(s => s.Key != StatusOrderEnum.Success).ToList())
                {
                    builder.OpenElement(7, "div");
                    builder.AddAttribute(8, "class", "indent_half");
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "align_center " + _classSelectedItem(item.Key) + " form_control");
                    // A foreach variable is fresh on each iteration, so each tile's handler sets
                    // its own status.
                    builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setStatus(item.Key)));
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "content_body_small text_overflow");

                    if (item.Key == _selectedStatus)
                    {
                        builder.AddMarkupContent(14, "<i class=\"las la-check la-lg\"></i>");
                    }

                    builder.OpenElement(15, "span");
                    builder.AddAttribute(16, "class", "align_left");
                    builder.AddContent(17, item.Value);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(18, " ");

                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "fixed_bottom panel_light no_radius separate_top_light");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "content_body_small");

                // Shown only for Reject and Exception, the same statuses that _save copies the
                // message for.
                if (_statusWithMessage())
                {
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "col_12");
                    builder.OpenElement(25, "input");
                    builder.AddAttribute(26, "type", "text");
                    builder.AddAttribute(27, "placeholder", _messagePlaceholder);
                    builder.AddAttribute(28, "value", BindConverter.FormatValue(_message));
                    // Together with SetUpdatesAttributeName this forms a two-way binding; typed
                    // text updates only _message and reaches OrderPosition only when Apply is
                    // pressed.
                    builder.AddAttribute(29, "onchange", EventCallback.Factory.CreateBinder(this, value => _message = value, _message));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col_12");
                builder.OpenElement(32, "button");
                builder.AddAttribute(33, "class", "button button_active form_control");
                builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _save));
                // Apply stays disabled until some status is selected.
                builder.AddAttribute(35, "disabled", _disableSave());
                builder.AddMarkupContent(36, " Применить ");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
