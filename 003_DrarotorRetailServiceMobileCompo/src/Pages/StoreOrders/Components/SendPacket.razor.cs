/*
 * Shows a form where the user types or scans the safe-packet number for an order and sends it to
 * the server. On initialization it looks up the order's courier service in
 * StoreOrderConstants.CourierServiceValues, and only if that lookup fails does it ask the server
 * for the order with a courier via _setCourier. While no courier is known, only a message and a
 * retry button are rendered. Typed input is checked on change by _validatePacket, which sets
 * _isValidPacket (this enables the Apply button) and the error text. Both Apply and a scan go
 * through _save, which sends the number with _sendPacket and raises OnSaved on success; server
 * errors are kept in _errors and shown by SummaryError.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components;

public class SendPacket : ComponentBase
{
    /// <summary>
    /// Номер упаковки
    /// </summary>
    private string _numberPacket = "";

    /// <summary>
    /// Массив ошибок
    /// </summary>
    private Dictionary<string, List<string>>? _errors;

    /// <summary>
    /// Описание проблемы в сейф-пакете
    /// </summary>
    private string? _notValidPacketMessage = string.Empty;

    /// <summary>
    /// Флаг номера сейф-пакета
    /// </summary>
    private bool _isValidPacket = false;

    /// <summary>
    /// Api клиент
    /// </summary>
    [Inject]
    private StoreOrdersClient ApiClient { get; set; } = default!;

    /// <summary>
    /// Уведомлений сервис
    /// </summary>
    [Inject]
    protected INotifierService NotifierService { get; set; } = default!;

    /// <summary>
    /// Менеджер состояния
    /// </summary>
    [Inject]
    public IStateManager StateManager { get; set; } = default!;

    /// <summary>
    /// Заказ
    /// </summary>
    [Parameter]
    public StoreOrderDto Item { get; set; } = default!;

    /// <summary>
    /// Событие вызывается при сохранении упаковки
    /// </summary>
    [Parameter]
    public EventCallback OnSaved { get; set; }

    /// <summary>
    /// Спавочники заказов
    /// </summary>
    [Parameter]
    public StoreOrderConstantsDto StoreOrderConstants { get; set; } = default!;

    /// <summary>
    /// Данные курьерской службы
    /// </summary>
    private DeliveryCourierDto? _deliveryCourierDto;

    //#Region Стандартные методы

    /// <summary>
    /// При инициализации страницы
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // HideLoader sits in finally, so the loader is removed even if the courier request throws.
        try
        {
            NotifierService.ShowLoader();
            await base.OnInitializedAsync();
            // The courier is resolved from local reference data first, and the server is called
            // only when the order's courier key is missing from CourierServiceValues.
            _setDeliveryCourierDto();
            if(_deliveryCourierDto == null)
            {
                await _setCourier();
            }
        }
        finally
        {
            NotifierService.HideLoader();
        }
    }

    /// <summary>
    /// Валидация сейф-пакета
    /// </summary>
    /// <param name="numberPacket"></param>
    private void _validatePacket(string numberPacket)
    {
        // _numberPacket keeps the raw input even when it is invalid, so the field keeps showing
        // what was typed; the message is cleared before every check.
        _numberPacket = numberPacket;
        _notValidPacketMessage = string.Empty;
        // TrySetPacket checks the number against the order's courier service and returns the
        // reason through message when the check fails; that reason becomes the visible error text.
        _isValidPacket = StoreOrderHelper.TrySetPacket(StoreOrderConstants, numberPacket, Item.DeliveryDto.CourierService, out string? message);
        if (!_isValidPacket)
        {
            _notValidPacketMessage = message;
        }

    }

    /// <summary>
    /// Сохранение сейф-пакета
    /// </summary>
    /// <returns></returns>
    private async Task _save()
    {
        // The trimmed number is validated before sending, so the check and its message use the
        // trimmed value and an invalid number is not sent. OnSaved fires only if there are no
        // errors, the server reported success, and the number passes validation.
        _validatePacket(_numberPacket?.Trim() ?? string.Empty);
        bool isSaved = _isValidPacket && await _sendPacket();
        // Returning here leaves the form open, with either the validation text or the SummaryError
        // block visible.
        if (_errors != null || !isSaved)
        {
            return;
        }

        await OnSaved.InvokeAsync();
    }

    //#endregion

    //#Region Методы отправки сейф-пакета

    /// <summary>
    /// При нажатии кнопки сканирования штрих-кода
    /// </summary>
    private void _onReadBarcode()
    {
        // The scanner calls _onScan with the text it read, and that text replaces whatever was
        // typed.
        NotifierService.ShowBarcodeScaner(_onScan);
    }

    /// <summary>
    /// Произошло сканирование штрих-кода
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private async Task _onScan(string text)
    {
        NotifierService.ShowLoader();
        _numberPacket = text;
        await _save();
        // The scan callback is not a UI event wired up by the framework, so the component
        // re-renders explicitly through InvokeAsync(StateHasChanged) to show the new number and
        // any errors.
        await InvokeAsync(StateHasChanged);
        NotifierService.HideLoader();
    }

    /// <summary>
    /// Сохранение
    /// </summary>
    private async Task<bool> _sendPacket()
    {
        OrderResponse orderResponse = new OrderResponse();
        bool result = false;
        // The number is trimmed here as well, so the value sent matches the one that was
        // validated; a null or blank number returns false without calling the API.
        _numberPacket = _numberPacket?.Trim();
        if (string.IsNullOrEmpty(_numberPacket))
        {
            return false;
        }

        // The shop and employee codes come from StateManager, and the order number comes from the
        // bound order.
        SendPacketCommand commandSendPacket = new SendPacketCommand() {
            StoreConsCode = StateManager.GetShopCode(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            OrderNumber = Item.Number,
            NumberPacket = _numberPacket
        };

        var response = await StateManager.ExecApi(() => ApiClient.SendPacketAsync(commandSendPacket));

        // HandleResponse receives orderResponse and _errors by reference and can replace both; the
        // code below treats a null _errors as "no errors".
        response.HandleResponse(ref orderResponse, ref _errors);
        if(_errors == null)
        {
            result = response.IsSuccess;
            // The order's status is taken from the returned order, so the parent sees the new
            // status on its Item; when the response carries no order, Status becomes null.
            Item.Status = orderResponse?.StoreOrderDto?.Status;
        }

        return result;
    }

    /// <summary>
    /// Получить картину курьерской службы
    /// </summary>
    /// <returns></returns>
    private string _getCourierServiceImage()
    {
        // The logo is chosen by an exact, case-sensitive match on the courier key, and any other
        // value or null falls back to noimage.png. For example, "cdek" yields
        // "_content/Drarotor.RetailService.Mobile.Components/images/cdek.png"; Path.Combine adds
        // no separator because the base already ends with "/".
        string image = "_content/Drarotor.RetailService.Mobile.Components/images/";

        string fileName = Item.DeliveryDto.CourierService!= null && Item.DeliveryDto.CourierService.Equals("pony-express") ? "pony.png" :
            Item.DeliveryDto.CourierService != null && Item.DeliveryDto.CourierService.Equals("kse") ? "kse.png":
            Item.DeliveryDto.CourierService != null && Item.DeliveryDto.CourierService.Equals("specsvyaz") ? "specsvyaz.png" :
            Item.DeliveryDto.CourierService != null && Item.DeliveryDto.CourierService.Equals("cdek") ? "cdek.png" : "noimage.png";
        return Path.Combine(image, fileName);
    }

    /// <summary>
    /// Установить курьерскую службу
    /// </summary>
    /// <returns></returns>
    private async Task _setCourier()
    {
        try
        {
            NotifierService.ShowLoader();
            // Int32.Parse requires Item.Number to be an integer string; if it is not, the parse
            // throws, and the finally block still hides the loader.
            var response = await StateManager.ExecApi(() => ApiClient.GetItemWithCourierAsync(
                new SetCourierCommand()
                {
                    EmployeeCode = StateManager.GetEmployeeCode(),
                     StoreConsCode = StateManager.GetShopCode(),
                      NumberOrder = Int32.Parse(Item.Number)
                }
            ));
            OrderResponse orderResponse = new();
            // The callback copies the delivery data from the returned order and re-resolves the
            // courier. It relies on response.Item and its StoreOrderDto being present.
            response.HandleResponse(ref orderResponse, ref _errors, () =>
            {
                Item.DeliveryDto = response.Item!.StoreOrderDto!.DeliveryDto;
                _setDeliveryCourierDto();
            });
            // Re-renders so that a courier found on retry switches the form from the retry message
            // to the packet input.
            await InvokeAsync(StateHasChanged);
        }
        finally
        {
            NotifierService.HideLoader();
        }
    }

    private void _setDeliveryCourierDto()
    {
        // A null courier service is looked up as the empty string. A failed lookup sets
        // _deliveryCourierDto to null, and the form treats that as no courier assigned.
        StoreOrderConstants.CourierServiceValues.TryGetValue(Item.DeliveryDto.CourierService??string.Empty, out _deliveryCourierDto);
    }

    //#endregion

    /// <summary>
    /// Разметка формы сейф-пакета
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container");
        // While Item is null, only the empty container is rendered.
        if (Item != null)
        {
            if (_deliveryCourierDto != null)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "content_body_small align_center");
                builder.OpenElement(4, "img");
                builder.AddAttribute(5, "src", _getCourierServiceImage());
                builder.AddAttribute(6, "style", "width: 60%");
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "content_body_small");
                builder.OpenElement(9, "h6");
                builder.AddAttribute(10, "class", "align_center");
                builder.AddMarkupContent(11, "Укажите № сейф-пакета для ");
                // The courier's name is shown in upper case in the prompt.
                builder.AddContent(12, _deliveryCourierDto.Name.ToUpper());
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "row content_body");

                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "col_10");
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "form_control");
                builder.OpenElement(19, "input");
                builder.AddAttribute(20, "type", "text");
                builder.AddAttribute(21, "value", _numberPacket);
                // Validation runs on the HTML change event (on blur or Enter), not on every
                // keystroke; args.Value is expected to be non-null.
                builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs args) => _validatePacket(args.Value!.ToString()!)));
                builder.CloseElement();
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "text_overflow");
                builder.AddMarkupContent(25, "&nbsp;");
                builder.OpenElement(26, "small");
                builder.AddAttribute(27, "class", "text_error");
                // The error is hidden while the number is valid. The &nbsp; keeps the line height,
                // so the layout does not jump.
                builder.AddAttribute(28, "hidden", _isValidPacket);
                builder.AddContent(29, _notValidPacketMessage);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col_2 align_center");
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "form_control");
                builder.OpenElement(34, "button");
                builder.AddAttribute(35, "title", "Сканировать ШК");
                builder.AddAttribute(36, "class", "button button_active");
                // The barcode button opens the scanner, and a successful scan saves immediately
                // without pressing Apply.
                builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onReadBarcode));
                builder.AddMarkupContent(38, "<i aria-hidden=\"true\" class=\"las la-barcode\"></i>");
                builder.CloseElement();
                builder.AddMarkupContent(39, "<div>&nbsp;</div>");
                builder.CloseElement();
                builder.CloseElement();

                // SummaryError renders only when the error dictionary has at least one entry.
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
                // Apply stays disabled until the most recent validation passes, although _save
                // still re-checks the trimmed value on its own.
                builder.AddAttribute(49, "disabled", !_isValidPacket);
                builder.AddContent(50, "Применить");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                // This branch appears while no courier data is resolved; Retry calls _setCourier
                // again, and if the order still has no courier the same message stays.
                builder.AddMarkupContent(51, "<div class=\"content_body_small\"><h6 class=\"align_center\">Курьерская служба не назначена, попробуйте через 10 минут. Если ошибка повторится, создайте заявку через SD</h6></div>");
                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "content_body_small");
                builder.OpenElement(54, "button");
                builder.AddAttribute(55, "class", "button button_active form_control");
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _setCourier));
                builder.AddContent(57, "Повторить");
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.CloseElement();
    }
}
