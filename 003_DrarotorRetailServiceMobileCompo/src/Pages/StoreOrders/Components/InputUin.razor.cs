/*
 * Lets the user type or scan a UIN for an order position, checks it, and reports the result to the
 * parent through OnChanged: the accepted value, or null. Typed input (onchange) and the barcode
 * scanner both end in _validateUin. That method applies a local format check first and asks the
 * server through _checkUin only if the value passes. The fields _uin, _errorMessage,
 * _isLoadCheckUin and _isValid carry the outcome into BuildRenderTree, which picks the status icon
 * and error text from them. On initialization the Uin parameter goes through the same path, so a
 * preset value is checked at once.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components
{
    public class InputUin : ComponentBase
    {
        /// <summary>
        /// Клиент API.
        /// </summary>
        [Inject]
        StoreOrdersClient ApiClient { get; set; }
        /// <summary>
        /// Сервис работы с мультимедиа.
        /// </summary>
        [Inject]
        IMediaService MediaService { get; set; }
        /// <summary>
        /// Сервис оповещений.
        /// </summary>
        [Inject]
        protected INotifierService NotifierService { get; set; }
        /// <summary>
        /// Менеджер состояния.
        /// </summary>
        [Inject]
        public IStateManager StateManager { get; set; }
        /// <summary>
        /// УИН.
        /// </summary>
        [Parameter]
        public string Uin { get; set; }
        /// <summary>
        /// Код SAP.
        /// </summary>
        [Parameter]
        public string SapCode { get; set; }
        /// <summary>
        /// Номер заказа.
        /// </summary>
        [Parameter]
        public string OrderNum { get; set; }
        /// <summary>
        /// При кнопке Изменить.
        /// </summary>
        [Parameter]
        public EventCallback<string> OnChanged { get; set; }
        /// <summary>
        /// Новый заказ.
        /// </summary>
        [Parameter]
        public bool IsNewOrder { get; set; }

        /// <summary>
        /// Last value typed or scanned. It stays in the input box after a failed check clears Uin,
        /// so the user can still see and correct it.
        /// </summary>
        string _uin;
        /// <summary>
        /// Filled by HandleResponse with server errors; only its first message is shown.
        /// </summary>
        Dictionary<string, List<string>> _errors;
        /// <summary>
        /// A non-empty value makes the render show the red cross icon and the error line.
        /// </summary>
        string _errorMessage;
        /// <summary>
        /// True only while the server request in _checkUin runs; it disables the input and shows
        /// the spinner.
        /// </summary>
        bool _isLoadCheckUin;
        /// <summary>
        /// Derived from Uin after each check; it selects the green check icon when there is no
        /// spinner and no error.
        /// </summary>
        bool _isValid;
        /// <summary>
        /// Вызывается, когда компонент проинициализирован.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Runs the incoming Uin through the full check; an empty value leaves all state
            // untouched.
            await _validateUin(Uin);
        }
        /// <summary>
        /// Событие при чтении ШК.
        /// </summary>
        void _onReadBarcode()
        {
            // The scanner gets _validateUin as its callback, so a scanned code passes through
            // exactly the same checks as typed input.
            NotifierService.ShowBarcodeScaner(_validateUin);
        }
        /// <summary>
        /// Проверить УИН.
        /// </summary>
        async Task _validateUin(string uin)
        {
            // The loader is shown before the empty check, so every exit path must hide it,
            // including the early return below.
            NotifierService.ShowLoader();

            // Empty input returns without touching Uin, the error text or OnChanged, so clearing
            // the box keeps the previous result.
            if (string.IsNullOrEmpty(uin))
            {
                NotifierService.HideLoader();
                return;
            }

            _uin = uin;
            // Local check first; only a value that passes it costs a server round trip.
            if (StoreOrderHelper.IsIUinValid(_uin))
            {
                await _checkUin();
            }
            else
            {
                // Failing the local check clears the value reported to the parent and sets a fixed
                // error message.
                Uin = null;
                _errorMessage = "УИН должен состоять из 16 символов";
            }

            // Computed from Uin, not _uin. A value rejected locally or by the server has Uin set
            // to null in either branch, so it is judged as null here.
            _isValid = StoreOrderHelper.IsIUinValid(Uin);
            // The parent receives the outcome of every non-empty check: the accepted UIN on
            // success, null on any rejection.
            await OnChanged.InvokeAsync(Uin);
            // InvokeAsync dispatches the re-render onto the component's renderer context. It
            // therefore works the same whether the call came from the input event or from the
            // scanner callback.
            await InvokeAsync(StateHasChanged);
            NotifierService.HideLoader();
        }
        /// <summary>
        /// Проверить УИН.
        /// </summary>
        async Task _checkUin()
        {
            try
            {
                // Set before the request and reset in finally, so the spinner and the disabled
                // state clear even if the API call throws.
                _isLoadCheckUin = true;

                if (string.IsNullOrEmpty(_uin))
                {
                    return;
                }

                // The command ties the UIN to the current store and employee from StateManager,
                // the full form of SapCode, and OrderNum.
                ValidateUinCommand command = new ValidateUinCommand
                {
                    StoreCode = StateManager.GetShopCode(),
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    UinForPosition = new UinForPosition()
                    {
                        SapCode = SapCode.GetFullSapCode(),
                        Uin = _uin
                    },
                    OrderNumber = OrderNum
                };

                if (!string.IsNullOrEmpty(_uin))
                {
                    // ExecApi wraps the client call, and HandleResponse below interprets its
                    // response.
                    var response = await StateManager.ExecApi(() => ApiClient.ValidateUinAsync(command));
                    OrderResponse result = new();

                    // On success the checked value becomes Uin and the error is cleared. On
                    // failure Uin is cleared and only the first message of the first error
                    // entry is shown.
                    response.HandleResponse(ref result, ref _errors, () =>
                    {
                        Uin = _uin;
                        _errorMessage = null;
                    }, () =>
                    {
                        Uin = null;
                        _errorMessage = _errors.Values?.FirstOrDefault()?.FirstOrDefault();
                    });
                }
            }
            finally
            {
                _isLoadCheckUin = false;
            }
        }
        /// <summary>
        /// Построить разметку компонента.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col_10");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form_control");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "input_container");
            // Icon priority: spinner while checking, else a cross on error, else a check mark when
            // valid, else no icon.
            if (_isLoadCheckUin)
            {
                builder.AddMarkupContent(8, "<img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\">");
            }
            else if (!string.IsNullOrEmpty(_errorMessage))
            {
                builder.AddMarkupContent(9, "<i class=\"las la-times la-lg text_error\"></i>");
            }
            else if (_isValid)
            {
                builder.AddMarkupContent(10, "<i class=\"las la-check la-lg text_success\"></i>");
            }
            builder.OpenElement(11, "input");
            builder.AddAttribute(12, "maxlength", "16");
            // Editing is blocked during a check and for any order that is not new; the scan button
            // stays enabled.
            builder.AddAttribute(13, "disabled", _isLoadCheckUin || !IsNewOrder);
            builder.AddAttribute(14, "type", "text");
            builder.AddAttribute(15, "class", "loading_right");
            // Bound to _uin, so a rejected value stays visible for correction.
            builder.AddAttribute(16, "value", _uin);
            // onchange fires when the field commits its value (losing focus or Enter), not on each
            // keystroke, so each committed edit triggers one validation.
            builder.AddAttribute(17, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async args => await _validateUin(args.Value.ToString())));
            builder.AddAttribute(18, "placeholder", "Введите УИН");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(19, "\r\n            ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "text_overflow");
            // A non-breaking space keeps the error row's height, so the layout does not jump when
            // a message appears.
            builder.AddMarkupContent(22, "\r\n                &nbsp;\r\n");
            if (!string.IsNullOrEmpty(_errorMessage))
            {
                builder.OpenElement(23, "small");
                builder.AddAttribute(24, "class", "text_error");
                builder.AddContent(25, _errorMessage);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(26, "\r\n    ");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col_2 align_center");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "form_control");
            builder.OpenElement(31, "button");
            builder.AddAttribute(32, "title", "Сканировать ШК");
            builder.AddAttribute(33, "class", "button button_active");
            // The click opens the scanner through _onReadBarcode.
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onReadBarcode));
            builder.AddMarkupContent(35, "<i aria-hidden=\"true\" class=\"las la-barcode\"></i>");
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n            ");
            builder.AddMarkupContent(37, "<div>&nbsp;</div>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
