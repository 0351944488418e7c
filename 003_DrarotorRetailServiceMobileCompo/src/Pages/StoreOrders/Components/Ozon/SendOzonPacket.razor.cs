/*
 * Renders an input form that collects a safe-packet number for an Ozon store order, either typed
 * into a text box or read from a barcode scan started through the notifier service. Both paths set
 * _numberPacket and run _validatePacket, which asks StoreOrderHelper.TrySetPacket to check the
 * number against the store order constants for the "ozon" courier. The validity flag and error
 * message it leaves behind drive the render: the error text and the disabled state of the Apply
 * button. _save checks the number once more and hands it to the parent through OnSaved only when
 * it is valid. OnInitialized must resolve the courier entry first, because the form renders only
 * once that entry and Item are both present.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components.Ozon
{
    public class SendOzonPacket : ComponentBase
    {
        private Dictionary<string, List<string>> _errors;
        private string _notValidPacketMessage;
        /// <summary>
        /// Starts false, so Apply is disabled from the first render until a number passes
        /// validation; the error element is visible then but empty.
        /// </summary>
        private bool _isValidPacket;

        [Inject] protected INotifierService NotifierService { get; set; }
        [Inject] public IStateManager StateManager { get; set; }

        [Parameter] public OzonStoreOrderDto Item { get; set; }
        [Parameter] public EventCallback<string> OnSaved { get; set; }
        [Parameter] public StoreOrderConstantsDto StoreOrderConstants { get; set; }

        private DeliveryCourierDto _deliveryCourierDto;
        private string _numberPacket = "";
        /// <summary>
        /// The same key picks the courier entry for the heading and tells TrySetPacket which
        /// courier's rules to apply.
        /// </summary>
        private string _courierService = "ozon";

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Needs StoreOrderConstants to be supplied; the dictionary indexer throws
            // KeyNotFoundException if it has no "ozon" entry.
            _deliveryCourierDto = StoreOrderConstants.CourierServiceValues[_courierService];
        }

        private void _validatePacket(string numberPacket)
        {
            // Clearing first means a message from an earlier failed check does not linger after a
            // later success.
            _notValidPacketMessage = string.Empty;
            // The raw value is kept even when invalid, so the input still shows what was typed and
            // _save re-checks that same text.
            _numberPacket = numberPacket;
            // Validity comes from the helper's return value, and on failure its out message
            // becomes the visible error text.
            _isValidPacket = StoreOrderHelper.TrySetPacket(StoreOrderConstants, _numberPacket, _courierService, out var message);

            if (!_isValidPacket)
            {
                _notValidPacketMessage = message;
            }
        }

        private async Task _save()
        {
            // Re-validating here covers the scan path, which sets _numberPacket directly without
            // passing through the input's onchange handler.
            _validatePacket(_numberPacket);

            if (!_isValidPacket)
            {
                return;
            }

            // The parent receives only the packet number string; this component keeps no other
            // record of the save.
            await OnSaved.InvokeAsync(_numberPacket);
        }

        private void _onReadBarcode()
        {
            // The scanner calls _onScan with the decoded text once a code is read.
            NotifierService.ShowBarcodeScaner(_onScan);
        }
        
        private async Task _onScan(string text)
        {
            NotifierService.ShowLoader();

            _numberPacket = text;
            await _save();
            // Going through InvokeAsync makes the render run on the component's dispatcher,
            // because this callback is started by the notifier service rather than by a Blazor UI
            // event.
            await InvokeAsync(StateHasChanged);

            NotifierService.HideLoader();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");

            // Until both the order and the courier entry exist, only the empty container div
            // renders.
            if (Item != null && _deliveryCourierDto != null)
            {
                builder.AddMarkupContent(2, "<div class=\"content_body_small align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/ozon.png\" style=\"width: 60%\"></div> ");

                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "content_body_small");
                builder.OpenElement(5, "h6");
                builder.AddAttribute(6, "class", "align_center");
                builder.AddMarkupContent(7, "Укажите № сейф-пакета для ");
                builder.AddContent(8, _deliveryCourierDto.Name.ToUpper());
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(9, " ");

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row content_body");

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "col_10");
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "form_control");
                builder.OpenElement(16, "input");
                builder.AddAttribute(17, "type", "text");
                builder.AddAttribute(18, "value", _numberPacket);
                // onchange fires when the edited value is committed, not on every keystroke, so
                // validation and re-render happen once per edit.
                builder.AddAttribute(19, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, args => _validatePacket(args.Value.ToString())));
                builder.CloseElement();
                builder.AddMarkupContent(20, " ");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "text_overflow");
                builder.AddMarkupContent(23, " &nbsp; ");
                builder.OpenElement(24, "small");
                builder.AddAttribute(25, "class", "text_error");
                // The message element is hidden only while the current number is valid.
                builder.AddAttribute(26, "hidden", _isValidPacket);
                builder.AddContent(27, _notValidPacketMessage);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(28, " ");

                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "col_2 align_center");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "form_control");
                builder.OpenElement(33, "button");
                builder.AddAttribute(34, "title", "Сканировать ШК");
                builder.AddAttribute(35, "class", "button button_active");
                builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onReadBarcode));
                builder.AddMarkupContent(37, "<i aria-hidden=\"true\" class=\"las la-barcode\"></i>");
                builder.CloseElement();
                builder.AddMarkupContent(38, " ");
                builder.AddMarkupContent(39, "<div>&nbsp;</div>");
                builder.CloseElement();
                builder.CloseElement();

                if (_errors != null && _errors.Any())
                {
                    builder.OpenElement(40, "div");
                    builder.AddAttribute(41, "class", "col_12");
                    builder.OpenComponent<SummaryError>(42);
                    builder.AddComponentParameter(43, "Errors", _errors);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "col_12");
                builder.OpenElement(46, "button");
                builder.AddAttribute(47, "class", "button button_active form_control");
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _save));
                // The button stays disabled while the last check failed, and _save also refuses
                // invalid numbers.
                builder.AddAttribute(49, "disabled", !_isValidPacket);
                builder.AddMarkupContent(50, " Применить ");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
