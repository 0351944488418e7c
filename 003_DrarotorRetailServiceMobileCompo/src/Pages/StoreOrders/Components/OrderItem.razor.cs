/*
 * Renders one store order as a card: number and creation time, payment amount and state, status,
 * product photos, pickup and delivery dates, and the order method. When IsHome is false,
 * OnInitializedAsync first loads photos for the SapCode of each position from the API, and the
 * render shows a spinner until _photos is filled. The home variant skips the photos, the status
 * line and the "Подробнее" hint. The helpers _orderClass, _paymentClass and _stateClass map enum
 * values to CSS class names used while rendering. Nothing is rendered until both Item and
 * StoreOrderConstants are set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components
{
    public class OrderItem : ComponentBase
    {
        /// <summary>
        /// Клиент API.
        /// </summary>
        [Inject]
        StoreOrdersClient ApiClient { get; set; }
        /// <summary>
        /// Менеджер состояния.
        /// </summary>
        [Inject]
        IStateManager StateManager { get; set; }
        /// <summary>
        /// Сервис устройства.
        /// </summary>
        [Inject]
        IPlatformDeviceService PlatformDeviceService { get; set; }
        /// <summary>
        /// Индивидуальный заказ магазина.
        /// </summary>
        [Parameter]
        public StoreOrderDto Item { get; set; }
        /// <summary>
        /// Констнаты.
        /// </summary>
        [Parameter]
        public StoreOrderConstantsDto StoreOrderConstants { get; set; }
        /// <summary>
        /// Отображать на главной.
        /// </summary>
        [Parameter]
        public bool IsHome { get; set; }

        /// <summary>
        /// Maps each photo key from the response to the image string that BuildRenderTree uses as
        /// an img src, one cell per entry.
        /// </summary>
        Dictionary<string, string> _photos { get; set; } = new();
        /// <summary>
        /// Receives API errors from HandleResponse; this component does not display them.
        /// </summary>
        Dictionary<string, List<string>> _errors;
        /// <summary>
        /// While true, a spinner replaces the photo row.
        /// </summary>
        bool _isLoadImages;
        /// <summary>
        /// Target size passed to ResizeImage for every photo.
        /// </summary>
        const int _imageSize = 256; //размер изображения

        /// <summary>
        /// Вызывается, когда компонент проинициализирован.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Only the detailed (non-home) variant needs photos, so home cards make no image
            // request.
            if (!IsHome)
            {
                await _loadImages();
            }
        }
        /// <summary>
        /// Загрузить изображения.
        /// </summary>
        async Task _loadImages()
        {
            // Set before the request so the render shows the spinner. It is cleared after
            // HandleResponse returns, for both a success and an error response.
            _isLoadImages = true;

            // One SapCode per order position, converted to a string; repeated codes are sent as
            // they are.
            var sapCodes = Item.OrderPositions.Select(im => im.SapCode.ToString()).ToList();
            GetImageBytesBySapCodesQuery command = new GetImageBytesBySapCodesQuery { SapCodes = sapCodes };
            var response = await StateManager.ExecApi(() => ApiClient.GetImageBytesBySapCodesAsync(command));
            ImageBytesBySapCodes result = new();

            response.HandleResponse(ref result, ref _errors, () =>
            {
                // The success callback walks response.Item.PhotoFiles. Each value is resized to
                // _imageSize with 75 as the third argument, then converted with ToBase64String.
                foreach (var item in response.Item.PhotoFiles)
                {
                    var image = PlatformDeviceService.ResizeImage(item.Value, _imageSize, 75);
                    // Dictionary.Add throws on a repeated key, so this relies on PhotoFiles keys
                    // being distinct and on _photos starting empty. _photos does start empty
                    // because _loadImages runs once, from OnInitializedAsync.
                    _photos.Add(item.Key, image.ToBase64String());
                }
            });
            _isLoadImages = false;
        }
        /// <summary>
        /// Получить класс для типа способа заказа.
        /// </summary>
        string _orderClass(OrderMethod type)
        {
            // OnlineStore gets its own panel class; every other method falls back to the virtual
            // showcase style.
            return type == OrderMethod.OnlineStore ? "panel_order_online_store" : "panel_order_virtual_showcase";
        }
        /// <summary>
        /// Получить класс для типа.
        /// </summary>
        string _paymentClass(PaymentType type)
        {
            // Returns only a suffix that callers prepend "panel" or "text" to. Paid yields
            // "panel_success" and "text_success"; Credit or any other type yields "panel_error"
            // and "text_error".
            return type == PaymentType.Paid ? "_success" : "_error";
        }
        /// <summary>
        /// Получить класс для типа статуса.
        /// </summary>
        string _stateClass(Common.Domain.StoreOrders.StoreOrderStateEnum? type)
        {
            // Processing is highlighted as a warning; every other state, null included, uses the
            // plain description style.
            if(type == Common.Domain.StoreOrders.StoreOrderStateEnum.Processing)
            {
                return "text_warning";
            }

            return "text_description";
        }
        /// <summary>
        /// Построить разметку компонента.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both parameters are required: Item supplies all the data and StoreOrderConstants the
            // label lookup for the order method.
            if (Item == null || StoreOrderConstants == null)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content_body_small");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row content_body_small");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col_6");
            builder.OpenElement(6, "div");
            builder.OpenElement(7, "strong");
            builder.AddMarkupContent(8, "№ ");
            builder.AddContent(9, Item.Number);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n                ");
            builder.OpenElement(11, "div");
            builder.OpenElement(12, "small");
            builder.AddAttribute(13, "class", "text_smallest text_description");
            // Creation time is shown year first with a 24-hour clock and no seconds.
            builder.AddContent(14, Item.DateCreate.ToString("yyyy-MM-dd HH:mm"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n            ");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col_6 align_right");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "content_body_smallest align_right");
            // The whole amount-and-payment block is skipped when the order has no payment data.
            if (Item.PaymentDto != null)
            {
                builder.OpenElement(20, "div");
                builder.OpenElement(21, "strong");
                builder.OpenElement(22, "small");
                builder.AddAttribute(23, "class", "text_smallest content_body_smallest panel" + _paymentClass(Item.PaymentDto.Type));
                // The amount is FullDiscountPrice formatted by ToMoney, followed by a ruble icon.
                builder.AddContent(24, Item.FullDiscountPrice.ToMoney());
                builder.AddMarkupContent(25, "<i class=\"las la-ruble-sign\"></i> ");
                // Credit orders get a "(кредит)" suffix. Because Credit is not Paid, they also
                // render in the error colour and as "не оплачен".
                builder.AddContent(26, Item.PaymentDto.Type == PaymentType.Credit ? "(кредит)" : "");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(27, "\r\n                            ");
                builder.OpenElement(28, "div");
                builder.OpenElement(29, "small");
                builder.AddAttribute(30, "class", "text_smallest text" + _paymentClass(Item.PaymentDto.Type));
                // The "не " prefix turns the label into "не оплачен" for any type other than Paid.
                builder.AddContent(31, Item.PaymentDto.Type == PaymentType.Paid ? "" : "не ");
                builder.AddMarkupContent(32, "оплачен");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            if (!IsHome)
            {
                builder.OpenElement(33, "div");
                builder.OpenElement(34, "span");
                // The text colour comes from Item.Status, while the text itself is Item.StateName.
                builder.AddAttribute(35, "class", _stateClass(Item.Status));
                builder.AddContent(36, Item.StateName);
                builder.CloseElement();
                builder.CloseElement();

                // The spinner shows while _loadImages runs. After that the row holds one col_2
                // cell per entry in _photos, possibly none.
                if (_isLoadImages)
                {
                    builder.AddMarkupContent(37, "<div class=\"content_body align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_small_v2.svg\"></div>");
                }
                else
                {
                    builder.OpenElement(38, "div");
                    builder.AddAttribute(39, "class", "content_body row");
                    foreach (var photo in _photos)
                    {
                        builder.OpenElement(40, "div");
                        builder.AddAttribute(41, "class", "col_2");
                        builder.OpenElement(42, "div");
                        builder.AddAttribute(43, "class", "align_center");
                        builder.OpenElement(44, "img");
                        builder.AddAttribute(45, "src", photo.Value);
                        builder.AddAttribute(46, "width", "100%");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }

            // The pickup deadline appears only when BuyUntil has a value, and shows the date only.
            if (Item.BuyUntil.HasValue)
            {
                builder.OpenElement(47, "div");
                builder.AddMarkupContent(48, "<strong>Выдача до:</strong> ");
                builder.OpenElement(49, "span");
                builder.AddContent(50, Item.BuyUntil.Value.ToString("yyyy-MM-dd"));
                builder.CloseElement();
                builder.CloseElement();
            }

            // The delivery line needs both a delivery object and a delivery date.
            if (Item.DeliveryDto != null && Item.DeliveryDto.DateDelivery.HasValue)
            {
                builder.OpenElement(51, "div");
                builder.AddMarkupContent(52, "<span>Доставка до:</span> ");
                builder.OpenElement(53, "span");
                builder.AddContent(54, Item.DeliveryDto.DateDelivery.Value.ToString("yyyy-MM-dd"));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(55, "\r\n    ");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "row content_body_small");
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "col_6");
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "content_body_smallest");
            builder.OpenElement(62, "small");
            // The CSS class follows the order method through _orderClass.
            builder.AddAttribute(63, "class", "content_body_smallest " + _orderClass(Item.OrderMethod));
            builder.AddMarkupContent(64, "Заказ ");
            // The method label is looked up in StoreOrderConstants.OrderMethodTypes by
            // Item.OrderMethod, so the constants need an entry for each method that can occur.
            builder.AddContent(65, StoreOrderConstants.OrderMethodTypes[Item.OrderMethod]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(66, "\r\n        ");
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "col_6 align_right");
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "content_body_smallest align_right");
            if (!IsHome)
            {
                // The "Подробнее" hint with an arrow appears only in the non-home variant.
                builder.AddMarkupContent(71, "<small class=\"color_disabled align_center\">Подробнее </small>\r\n                    <i class=\"las la-angle-right color_disabled align_center\"></i>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
