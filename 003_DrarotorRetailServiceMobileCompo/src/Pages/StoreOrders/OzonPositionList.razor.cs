/*
 * Shows the positions of one Ozon store order and lets the employee set each position's status and
 * save the order. Store-order constants are fetched once on initialization, and the order itself
 * is reloaded whenever Param changes to a new non-null value. The render tree draws a header page
 * with one OzonPositionItem per position, plus a bottom form. _storeOrderOpenFormType picks what
 * that form shows: the status editor, the packet-sending form or the processed-result message.
 * Saving either opens the packet form first or sends the update at once, and a successful update
 * opens the result form, whose button goes back.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components;
using Drarotor.RetailService.Mobile.Components.Pages.StoreOrders.Components.Ozon;
using Drarotor.RetailService.Mobile.Components.Shared.Components;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders;

public class OzonPositionList: ShellNavigationPageBase
{
    /// <summary>
    /// Filled from the update response and handed to the OrderProcessed form.
    /// </summary>
    private List<string> _defectRequests = [];

    #region proterties

    [Inject]
    private StoreOrdersClient ApiClient { get; set; } = default!;

    /// <summary>
    /// Number of the order currently loaded. Comparing it with Param makes a reload happen only
    /// when the parameter actually changes, not on every parameter set.
    /// </summary>
    private int? _id;

    /// <summary>
    /// Written by HandleResponse for the constants load, the order load and the update alike. When
    /// it is non-null, the body shows a SummaryError.
    /// </summary>
    private Dictionary<string, List<string>>? _errors;

    /// <summary>
    /// Null until _loadItem succeeds; the header shows a loading caption and the body renders
    /// nothing while it is null.
    /// </summary>
    private OzonStoreOrderDto? _item;

    private StoreOrderConstantsDto? _storeOrderConstants;

    private OzonOrderPositionDto? _orderPosition;

    private bool _isNotProcessed;

    /// <summary>
    /// True for NotProcessed or PendingContinuation. It decides whether the Save button or the
    /// saved message is shown and is passed to each position as IsNewOrder, so it is read only
    /// where _item is already loaded.
    /// </summary>
    private bool _newOrder => _item.Status is StoreOrderStateEnum.NotProcessed or StoreOrderStateEnum.PendingContinuation;

    /// <summary>
    /// Chooses the bottom form's content. CloseForm resets it to Status, so a form opened from a
    /// position shows the status editor unless something sets another type first.
    /// </summary>
    private StoreOrderOpenFormType _storeOrderOpenFormType;

    /// <summary>
    /// _text and _styleText are set together by _openFormOrderProcessed just before the result form
    /// opens.
    /// </summary>
    private string _text;

    private string _styleText;
    #endregion
    #region override
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // Starts in Status mode so the first form opened from a position is the status editor.
        _storeOrderOpenFormType = StoreOrderOpenFormType.Status;
        // The query uses the current employee and shop codes. Its result lands in
        // _storeOrderConstants by ref, and the position items and the status form read it later.
        var command = new GetStoreOrderConstantsQuery
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };

        (await StateManager.ExecApi(() => ApiClient.GetConstantsAsync(command))).HandleResponse(
            ref _storeOrderConstants,
            ref _errors);
    }

    protected override async Task OnParametersSetAsync()
    {
        // A null Param keeps the previous order, and an equal value skips the reload. For example,
        // with _id already 5, a Param of 5 does nothing.
        if (Param != null && _id != Param)
        {
            _id = Param;
            await _loadItem();
        }

        await base.OnParametersSetAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeaderPage>(0);
        builder.AddComponentParameter(1, "CanBack", CanGoBack);
        // GoBack is wrapped as a callback bound to this component, so the click re-renders it.
        builder.AddComponentParameter(2, "OnBackClick", EventCallback.Factory.Create(this, GoBack));
        builder.AddComponentParameter(3, "TopHeaderCaption", _item?.Number);
        builder.AddComponentParameter(4, "Header1Caption", "Заказ ОЗОН " + _item?.Number);
        builder.AddComponentParameter(5, "Header3Caption",
            _item == null ? "Загрузка..." : _item.CreateDt.ToShortDateTimeString());
        builder.AddAttribute(6, "Body", (RenderFragment)(body =>
        {
            // Returning early leaves the body empty while loading, so everything below may use
            // _item without checks.
            if (_item == null)
            {
                return;
            }

            body.OpenElement(7, "div");
            body.AddAttribute(8, "style", "margin-bottom: 60px");
            body.OpenElement(9, "div");
            body.AddAttribute(10, "class", "container indent no_overflow");
            body.OpenElement(11, "div");
            body.AddAttribute(12, "class", "panel_light");
            // A null position list renders neither the positions nor the "no positions" message,
            // only the error block and footer.
            if (_item.OrderPositions != null && _item.OrderPositions.Count != 0)
            {
                foreach (var position in _item.OrderPositions)
                {
                    body.OpenElement(13, "div");
                    body.AddAttribute(14, "class", "content_body separate_bottom_light");
                    body.OpenComponent<OzonPositionItem>(15);
                    body.AddComponentParameter(16, "Item", position);
                    body.AddComponentParameter(17, "OrderNum", _item.Number);
                    body.AddComponentParameter(18, "StoreOrderState", _item.Status);
                    body.AddComponentParameter(19, "StoreOrderConstants", _storeOrderConstants);
                    // Clicking a position's status action stores that position and opens the
                    // bottom form in whatever mode is current, normally Status.
                    body.AddComponentParameter(20, "OpenFormStatus",
                        EventCallback.Factory.Create<OzonOrderPositionDto>(this, orderPosition => _setStatus(orderPosition)));
                    // Only re-renders this page, so that the Save button's disabled state is
                    // recomputed after a position changes.
                    body.AddComponentParameter(21, "OnChanged",
                        EventCallback.Factory.Create(this, new Func<Task>(async () => await InvokeAsync(StateHasChanged))));
                    body.AddComponentParameter(22, "IsNewOrder", _newOrder);
                    body.CloseComponent();
                    body.CloseElement();
                }
            }
            else if (_item.OrderPositions != null && _item.OrderPositions.Count == 0)
            {
                body.AddMarkupContent(23, "<div class=\"content_body indent_bottom\"><h5>Нет позиций</h5></div>");
            }

            if (_errors != null)
            {
                body.OpenElement(24, "div");
                body.AddAttribute(25, "class", "content_body");
                body.OpenComponent<SummaryError>(26);
                body.AddComponentParameter(27, "Errors", _errors);
                body.CloseComponent();
                body.CloseElement();
            }

            body.CloseElement();
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(28, "\r\n            ");
            body.OpenElement(29, "div");
            body.AddAttribute(30, "class", "fixed_bottom_with_navigation panel_light no_radius separate_top_light");
            if (_newOrder)
            {
                body.OpenElement(31, "div");
                body.AddAttribute(32, "class", "content_body_small");
                body.OpenElement(33, "button");
                body.AddAttribute(34, "class", "button button_active form_control");
                body.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _saveOrder));
                // Computed anew on every render from the positions' statuses and UINs.
                body.AddAttribute(36, "disabled", _disableSave());
                body.AddMarkupContent(37, "\r\n                            Сохранить\r\n                        ");
                body.CloseElement();
                body.CloseElement();
            }
            else
            {
                body.AddMarkupContent(38, "<div class=\"content_footer_small align_center\"><span>Заказ сохранен</span></div>");
            }

            body.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(39, "\r\n");
        builder.OpenComponent<BottomForm>(40);
        builder.AddComponentParameter(41, "OnClose", EventCallback.Factory.Create(this, CloseForm));
        builder.AddComponentParameter(42, "ShowDialog", ShowForm);
        builder.AddAttribute(43, "Body", (RenderFragment)(form =>
        {
            // Three branches. Any type other than Status or OrderProcessed, such as Curier set by
            // _saveOrder, falls through to SendOzonPacket.
            if (_storeOrderOpenFormType == StoreOrderOpenFormType.Status)
            {
                form.OpenComponent<SetOzonStatus>(44);
                form.AddComponentParameter(45, "OrderPosition", _orderPosition);
                // The statuses offered come from the constants loaded in OnInitializedAsync.
                form.AddComponentParameter(46, "StatusOrderTypes", _storeOrderConstants.StatusOrderTypes);
                form.AddComponentParameter(47, "OrderNum", _item.Number);
                // Saving a status closes the form, which also resets the form type to Status.
                form.AddComponentParameter(48, "OnSaved", EventCallback.Factory.Create(this, CloseForm));
                form.CloseComponent();
                return;
            }

            if (_storeOrderOpenFormType == StoreOrderOpenFormType.OrderProcessed)
            {
                form.OpenComponent<OrderProcessed>(49);
                form.AddComponentParameter(50, "Text", _text);
                form.AddComponentParameter(51, "DefectRequests", _defectRequests);
                form.AddComponentParameter(52, "StyleText", _styleText);
                form.AddComponentParameter(53, "OnPressed", EventCallback.Factory.Create(this, _toOrderList));
                form.CloseComponent();
                return;
            }

            form.OpenComponent<SendOzonPacket>(54);
            form.AddComponentParameter(55, "Item", _item);
            form.AddComponentParameter(56, "StoreOrderConstants", _storeOrderConstants);
            // The packet form returns a package string, and OnSaveSendPacket continues the save
            // with it.
            form.AddComponentParameter(57, "OnSaved", EventCallback.Factory.Create<string>(this, OnSaveSendPacket));
            form.CloseComponent();
        }));
        builder.CloseComponent();
    }
    #endregion

    #region private methods

    /// <summary>
    /// The loader is hidden in finally, so it goes away even if the call throws. The success
    /// callback is empty because HandleResponse already assigns _item.
    /// </summary>
    private async Task _loadItem()
    {
        try
        {
            NotifierService.ShowLoader();
            var itemResponse = await StateManager.ExecApi(() => ApiClient.GetOzonItemAsync(new GetOrderQuery
                {
                    StoreConsCode = StateManager.GetShopCode(),
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    OrderNumber = _id
                }));
            itemResponse.HandleResponse(ref _item, ref _errors, ifSuccess: () =>
                {
                });
        }
        finally
        {
            NotifierService.HideLoader();
        }
    }

    private void _setStatus(OzonOrderPositionDto orderPosition)
    {
        _orderPosition = orderPosition;
        OpenForm();
    }

    /// <summary>
    /// Closes the packet form first, which resets the form type, then stores the package on the
    /// item so that _updateOrder sends it as SafePackage.
    /// </summary>
    public async Task OnSaveSendPacket(string safePackage)
    {
        CloseForm();
        _item.SafePackage = safePackage;
        await _updateOrder();
    }

    /// <summary>
    /// Besides closing, it puts the form type back to Status for the next opening.
    /// </summary>
    public override void CloseForm()
    {
        base.CloseForm();
        _storeOrderOpenFormType = StoreOrderOpenFormType.Status;
    }

    /// <summary>
    /// When the order is not IsWarehouse and some position has InStock true, the save pauses at the
    /// packet form and resumes from OnSaveSendPacket. For example, positions with InStock true and
    /// false open the Curier form, while all false or null save at once.
    /// </summary>
    private async Task _saveOrder()
    {
        //проверяем раскрыли ли заказ
        if (!_item.IsWarehouse)
        {
            //проверяем остановились ли на Берут на доставку
            var isGoCurier=_item.OrderPositions.Any(x=>x.InStock.GetValueOrDefault());
            if (isGoCurier)
            {
                _storeOrderOpenFormType = StoreOrderOpenFormType.Curier;
                OpenForm();
                return;
            }
        }

        await _updateOrder();
    }

    private void _openFormOrderProcessed()
    {
        // The style is success unless the saved status is Cancel or PendingOrder. It pairs with
        // the texts chosen below from the same status, which _updateOrder has already read back.
        _styleText =
            _item.Status is not StoreOrderStateEnum.Cancel and not StoreOrderStateEnum.PendingOrder
                ? "text_success"
                : "text_error";
        if (_item.Status is StoreOrderStateEnum.Cancel or StoreOrderStateEnum.PendingOrder)
        {
            _text = "Заказ отменён!";
        }
        else if (_item.Status == StoreOrderStateEnum.InDisposal)
        {
            _text = "Заказ отправлен!";
        }
        else
        {
            _text = "Заказ готов к выдаче!";
        }

        _storeOrderOpenFormType = StoreOrderOpenFormType.OrderProcessed;
        OpenForm();
    }

    /// <summary>
    /// Used by the result form's button: it closes the form and then leaves the page.
    /// </summary>
    private void _toOrderList()
    {
        CloseForm();
        GoBack();
    }

    /// <summary>
    /// The order status sent is derived from InStock, where null counts as false. For example,
    /// InStock true, true and null sends Cancel, and true, true sends InDisposal. An empty position
    /// list also gives InDisposal, because All is true on an empty sequence.
    /// </summary>
    private async Task _updateOrder()
    {
        NotifierService.ShowLoader();
        var resp = new OrderResponse();
        var command = new UpdateNotProcessedOzonOrderCommand()
        {
            StoreConsCode = StateManager.GetShopCode(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            OzonOrderId = _item.Id,
            Status = _item.OrderPositions.All(p => p.InStock.GetValueOrDefault())
                ? StoreOrderStateEnum.InDisposal
                : StoreOrderStateEnum.Cancel,
            SafePackage = _item.SafePackage,
            OrderPositions = _item.OrderPositions.Select(op => new OzonOrderPositionRequestDto()
                {
                    SapCode = op.SapCode, Message = op.Message, Status = op.Status, Uin = op.Uin
                })
        };
        var response = await StateManager.ExecApi(() => ApiClient.UpdateOzonOrderAsync(command));
        NotifierService.HideLoader();
        // On success, HandleResponse fills resp. On failure, _errors is set and no result form
        // opens, so the Save button stays available.
        response.HandleResponse(ref resp, ref _errors, () =>
        {
            // Signals that a store order changed before this page updates its own state.
            NotifierService.OnStoreOrderChanged();
            
            // Stored before _openFormOrderProcessed so that the result form receives the defect
            // requests of this update.
            _defectRequests = resp.DefectRequests;
            // The processed text follows the saved status, so it is read back before the form opens.
            // After the status changes away from NotProcessed or PendingContinuation, _newOrder
            // turns false and the Save button gives way to the saved message.
            if (resp.OzonStoreOrderDto is not null)
            {
                _item.Status = resp.OzonStoreOrderDto.Status;
            }
            _openFormOrderProcessed();
        });
    }

    private bool _disableSave()
    {
        // Save stays disabled with no position list, and until every position has a status. After
        // that, any position in OpenOrder status also needs a UIN that StoreOrderHelper.IsIUinValid
        // accepts.
        if (_item.OrderPositions is null || _item.OrderPositions.Any(o => o.Status is null))
        {
            return true;
        }

        return _item.OrderPositions.Any(o => o.Status == StatusOrderEnum.OpenOrder && !StoreOrderHelper.IsIUinValid(o.Uin));
    }

    #endregion
}
