/*
 * Renders one order position as a card with its name, photo, bar code, SapCode, optional size,
 * weight and discounted price, followed by a status area. For a new order, two clickable panels
 * let the user mark the position as in stock or cancel it. Both panels go through _setState, which
 * either marks the item found and in stock or passes the item to the parent through
 * OpenFormStatus, and then raises OnChanged. When a position is in stock and marked, an InputUin
 * child edits its Uin, and _setUin writes the value back. The component changes the
 * OrderPositionDto it is given in place, so after OnChanged the parent sees the changes on that
 * same object.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components;

public class PositionItem : ComponentBase
{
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
    /// Позиция заказа
    /// </summary>
    [Parameter]
    public OrderPositionDto Item { get; set; } = default!;


    /// <summary>
    /// Состояние заказа
    /// </summary>
    [Parameter]
    public Drarotor.RetailService.Common.Domain.StoreOrders.StoreOrderStateEnum? StoreOrderState { get; set; } = default!;

    /// <summary>
    /// Открыть форму со статусами
    /// </summary>
    [Parameter]
    public EventCallback<OrderPositionDto> OpenFormStatus { get; set; }

    /// <summary>
    /// Справочники заказа
    /// </summary>
    [Parameter]
    public StoreOrderConstantsDto StoreOrderConstants { get; set; } = default!;

    /// <summary>
    /// Номер заказа
    /// </summary>
    [Parameter]
    public string OrderNum { get; set; } = default!;

    /// <summary>
    /// Событие вызывается при измнении статуса
    /// </summary>
    [Parameter]
    public EventCallback OnChanged { get; set; }

    /// <summary>
    /// Новый заказ
    /// </summary>
    [Parameter]
    public bool IsNewOrder { get; set; }

    /// <summary>
    /// Установить статус позиции
    /// </summary>
    /// <param name="val"></param>
    void _setState(bool val)
    {
        // On false the item's fields stay unchanged here; choosing the cancel status is handed to
        // the parent through OpenFormStatus with this item.
        if (!val)
        {
            OpenFormStatus.InvokeAsync(Item);
        }
        else
        {
            // On true the position becomes Found and in stock; a status of Found also keeps the
            // red status text further down from rendering.
            Item.StatusOrder = StatusOrderEnum.Found;
            Item.InStock = val;
        }

        // OnChanged fires in both branches. Neither InvokeAsync call is awaited, so _setState
        // returns without waiting for the parent's handlers.
        OnChanged.InvokeAsync();
    }

    /// <summary>
    /// Изменение Uin
    /// </summary>
    /// <param name="uin"></param>
    void _setUin(string uin)
    {
        // Stores the Uin reported by InputUin on the item and notifies the parent, the same way
        // _setState does.
        Item.Uin = uin;
        OnChanged.InvokeAsync();
    }

    /// <summary>
    /// Разметка позиции заказа
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each call site has a fixed sequence number so Blazor's diff can match elements between
        // renders; conditional blocks keep their own numbers, so the numbers after them never
        // shift.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "content_body_small align_center");
        builder.OpenElement(2, "strong");
        builder.AddContent(3, Item.Name);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "row content_body");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "col_5");
        builder.OpenElement(8, "img");
        builder.AddAttribute(9, "src", Item.PhotoFileString);
        builder.AddAttribute(10, "style", "width: 100%");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "col_7");

        builder.OpenElement(13, "div");
        builder.OpenElement(14, "small");
        builder.AddContent(15, Item.BarCode);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(16, "div");
        builder.OpenElement(17, "strong");
        builder.AddContent(18, Item.SapCode);
        builder.CloseElement();
        builder.CloseElement();

        // Size is nullable, and the whole size row is left out when it has no value.
        if (Item.Size.HasValue)
        {
            builder.OpenElement(19, "div");
            builder.AddMarkupContent(20, "<small class=\"text_description\">Размер: </small> ");
            builder.OpenElement(21, "small");
            builder.AddContent(22, Item.Size);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(23, "div");
        builder.AddMarkupContent(24, "<small class=\"text_description\">Вес: </small> ");
        builder.OpenElement(25, "small");
        builder.AddContent(26, Item.Weight);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(27, "<br>");

        builder.OpenElement(28, "div");
        builder.OpenElement(29, "strong");
        builder.AddAttribute(30, "class", "text_success");
        // ToMoney(2) formats the discounted price; the ruble icon follows it as a separate
        // element.
        builder.AddContent(31, Item.DiscountPrice.ToMoney(2));
        builder.CloseElement();
        builder.AddMarkupContent(32, "<strong class=\"las la-ruble-sign text_success\"></strong>");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "col_12");

        // The status panels appear only for new orders; other orders show just the Uin, status and
        // message blocks below.
        if (IsNewOrder)
        {
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "form_control indent");
            builder.AddMarkupContent(37, "<span class=\"input_header\">Выберите статус позиции: </span>");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row");

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col_6");
            builder.OpenElement(42, "div");
            // Only the panel that matches the current InStock value is highlighted and checked.
            // For example, InStock true gives panel_success here and panel_light_alt on the cancel
            // panel.
            builder.AddAttribute(43, "class", "align_center " + (Item.InStock == true ? "panel_success" : "panel_light_alt") + " form_control");
            // Each panel captures its fixed argument in a lambda, so a click on "В наличии" always
            // calls _setState(true).
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setState(true)));
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "content_body_small text_overflow");
            if (Item.InStock == true)
            {
                builder.AddMarkupContent(47, "<i class=\"las la-check la-lg\"></i>");
            }
            builder.AddMarkupContent(48, "<small class=\"align_left\"> В наличии </small>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "col_6");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "align_center " + (Item.InStock == false ? "panel_error" : "panel_light_alt") + " form_control");
            builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _setState(false)));
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "content_body_small text_overflow");
            if (Item.InStock == false)
            {
                builder.AddMarkupContent(56, "<i class=\"las la-check la-lg\"></i>");
            }
            builder.AddMarkupContent(57, "<small class=\"align_left\"> Отменить позицию </small>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        // The Uin input appears only for positions that are both in stock and marked; its change
        // callback goes through _setUin.
        if (Item.InStock == true && Item.IsMarked)
        {
            builder.OpenComponent<InputUin>(58);
            builder.AddComponentParameter(59, "OrderNum", OrderNum);
            builder.AddComponentParameter(60, "Uin", Item.Uin);
            // InputUin receives SapCode as a string.
            builder.AddComponentParameter(61, "SapCode", Item.SapCode.ToString());
            builder.AddComponentParameter(62, "OnChanged", EventCallback.Factory.Create<string>(this, _setUin));
            builder.AddComponentParameter(63, "IsNewOrder", IsNewOrder);
            builder.CloseComponent();
        }

        // Any set status other than Found is shown as red text, whose label comes from
        // StoreOrderConstants.StatusOrderTypes indexed by that status.
        if (Item.StatusOrder.HasValue && Item.StatusOrder.Value != StatusOrderEnum.Found)
        {
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "text_error text_overflow content_body_smallest align_center");
            builder.OpenElement(66, "small");
            builder.AddContent(67, StoreOrderConstants.StatusOrderTypes[Item.StatusOrder.Value]);
            builder.CloseElement();
            builder.CloseElement();
        }

        // The message line needs both a non-empty Item.Message and a non-empty title from
        // GetStatusMessageTitle for the current status; if either is empty, nothing is rendered.
        string statusTitle = StoreOrderHelper.GetStatusMessageTitle(Item.StatusOrder);
        if (!string.IsNullOrEmpty(Item.Message) && !string.IsNullOrEmpty(statusTitle))
        {
            builder.OpenElement(68, "div");
            builder.OpenElement(69, "small");
            builder.AddAttribute(70, "class", "text_description");
            builder.AddContent(71, statusTitle);
            builder.AddContent(72, ": ");
            builder.CloseElement();
            builder.AddMarkupContent(73, " ");
            builder.OpenElement(74, "span");
            builder.AddContent(75, Item.Message);
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes the col_12 block and then the outer "row content_body" div opened earlier.
        builder.CloseElement();
        builder.CloseElement();
    }
}
