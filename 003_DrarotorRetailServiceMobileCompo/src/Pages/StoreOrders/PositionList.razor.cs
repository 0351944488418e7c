/*
 * Blazor page that shows a store order's positions, lets the user set each position's status in a
 * form, saves the order, and then shows either a courier form or a result message.
 * OnInitializedAsync loads constants, and _loadItem uses them to map each position's StatusOrder
 * to a display status. OnParametersSetAsync loads the order whenever the int parameter changes.
 * _storeOrderOpenFormType picks the form that OpenForm shows: Status by default, Curier or
 * OrderProcessed after a save. CloseForm resets it to Status.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders;

/// <summary>
/// Позиции заказа СИ
/// </summary>
public partial class PositionList : ShellNavigationPageBase
{
    private int? _id;
    private Dictionary<string, List<string>>? _errors;
    private StoreOrderDto _item = null!;

    private StoreOrderConstantsDto _storeOrderConstants = null!;
    private OrderPositionDto? _orderPosition;

    private bool _isNotProcessed;

    /// <summary>
    /// Тип открываемой формы
    /// </summary>
    private StoreOrderOpenFormType _storeOrderOpenFormType;

    /// <summary>
    /// Текст заказа обработан
    /// </summary>
    private string _text = null!;

    /// <summary>
    /// Стиль текста
    /// </summary>
    private string _styleText = null!;

    /// <summary>
    /// Сервис API
    /// </summary>
    [Inject]
    private StoreOrdersClient ApiClient { get; set; } = null!;

    /// <summary>
    /// Новая заявка
    /// </summary>
    private bool _newOrder
    {
        // True only while the order's Status is Sent or Created.
        get { return _item.Status is StoreOrderStateEnum.Sent or StoreOrderStateEnum.Created; }
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // Start with the status form type before any form can be opened.
        _storeOrderOpenFormType = StoreOrderOpenFormType.Status;

        GetStoreOrderConstantsQuery command = new()
        {
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreConsCode = StateManager.GetShopCode()
        };
        var response =
            await StateManager.ExecApi<StoreOrderConstantsDto>(() => ApiClient.GetConstantsAsync(command));
        // The constants filled here are indexed by _loadItem, which runs after this because Blazor
        // awaits OnInitializedAsync before OnParametersSetAsync.
        response.HandleResponse(ref _storeOrderConstants, ref _errors);
    }

    protected override async Task OnParametersSetAsync()
    {
        // Reload only when Param is an int that differs from the loaded id, so a re-render with
        // the same id does not fetch the order again.
        if (Param is int id && _id != id)
        {
            _id = id;
            await _loadItem();
        }

        await base.OnParametersSetAsync();
    }

    private async Task _loadItem()
    {
        try
        {
            NotifierService.ShowLoader();
            var response = await StateManager.ExecApi(() => ApiClient.GetItemAsync(
                new GetOrderQuery
                {
                    StoreConsCode = StateManager.GetShopCode(),
                    EmployeeCode = StateManager.GetEmployeeCode(),
                    OrderNumber = _id
                }));

            // The callback maps each position's StatusOrder to its display status via the constants
            // loaded in OnInitializedAsync; positions with no StatusOrder keep their current Status.
            response.HandleResponse(ref _item, ref _errors, () =>
            {
                _item.OrderPositions?.ForEach(o =>
                {
                    if (o.StatusOrder is not null)
                        o.Status = _storeOrderConstants.StatusOrderTypes[o.StatusOrder.Value];
                });
            });
        }
        finally
        {
            // In finally, so the loader is hidden even when the request throws.
            NotifierService.HideLoader();
        }
    }

    private void _setStatus(OrderPositionDto orderPosition)
    {
        // Remember the position being edited before OpenForm shows the form for the current form
        // type.
        _orderPosition = orderPosition;
        OpenForm();
    }

    /// <summary>
    /// Runs after the courier form's save: close it, notify listeners that the order changed, then
    /// show the result message.
    /// </summary>
    public void OnSaveSendPacket()
    {
        CloseForm();
        NotifierService.OnStoreOrderChanged();
        _openFormOrderProcessed();
    }

    public override void CloseForm()
    {
        base.CloseForm();
        // Reset after closing so the next OpenForm shows the status form again.
        this._storeOrderOpenFormType = StoreOrderOpenFormType.Status;
    }

    private async Task _saveOrder()
    {
        try
        {
            NotifierService.ShowLoader();
            await _updateOrder();
            // When _errors is non-null after the update, the save ends here and no form is opened.
            if (_errors != null)
            {
                return;
            }

            if (!_isNotProcessed)
            {
                // For example, with one Unloaded position and status AwaitClient the courier form
                // opens; with the same position but status CanceledManually the flow falls through
                // to the result message.
                if (_item.OrderPositions.Any(o => o.StatusOrder == StatusOrderEnum.Unloaded) &&
                    _item.Status is not StoreOrderStateEnum.CanceledManually
                        and not StoreOrderStateEnum.CanceledByTimeout)
                {
                    _storeOrderOpenFormType = StoreOrderOpenFormType.Curier;
                    OpenForm();
                    return;
                }
            }

            _openFormOrderProcessed();
        }
        finally
        {
            NotifierService.HideLoader();
        }
    }

    private void _openFormOrderProcessed()
    {
        // Green style unless the order was cancelled, either manually or by timeout.
        this._styleText = _item.Status is not StoreOrderStateEnum.CanceledManually
            and not StoreOrderStateEnum.CanceledByTimeout
            ? "text_success"
            : "text_error";

        // A cancelled status gives the cancel text and AwaitClient gives the sent text. Any other
        // status is reported as ready for pickup.
        if (_item.Status is StoreOrderStateEnum.CanceledByTimeout or StoreOrderStateEnum.CanceledManually)
        {
            _text = "Заказ отменён!";
        }
        else if (_item.Status == StoreOrderStateEnum.AwaitClient)
        {
            _text = "Заказ отправлен!";
        }
        else
        {
            _text = "Заказ готов к выдаче!";
        }

        this._storeOrderOpenFormType = StoreOrderOpenFormType.OrderProcessed;
        OpenForm();
    }

    private void _toOrderList()
    {
        CloseForm();
        GoBack();
    }

    private async Task _updateOrder()
    {
        // Starts as a new instance, so the StoreOrderDto check below has an object to read even if
        // the handler does not replace it.
        OrderResponse response = new();
        UpdateOrderCommand command = new()
        {
            StoreConsCode = StateManager.GetShopCode(),
            EmployeeCode = StateManager.GetEmployeeCode(),
            StoreOrder = _item
        };
        (await StateManager.ExecApi(() => ApiClient.UpdateOrderAsync(command))).HandleResponse(ref response, ref _errors, () =>
        {
            NotifierService.OnStoreOrderChanged();
            // Keep the defect requests returned by a successful update.
            _defectRequests = response.DefectRequests;
        });
        // Only the returned Status is copied onto _item, and the locally edited positions are
        // kept.
        if (response.StoreOrderDto != null) _item.Status = response.StoreOrderDto.Status;
    }

    private bool _disableSave()
    {
        // Saving stays disabled with no position list, and until every position has a status and
        // every marked unloaded position has a valid Uin.
        if (_item.OrderPositions is null || _item.OrderPositions.Any(o => o.StatusOrder == null))
            return true;
        // Only marked Unloaded positions need a valid Uin. For example, an unmarked Unloaded
        // position with an empty Uin does not block saving.
        var isPositionsOk = _item.OrderPositions.Where(o => o.StatusOrder is StatusOrderEnum.Unloaded && o.IsMarked)
            .All(o => o.Uin.IsIUinValid());
        if (!isPositionsOk)
            return true;
        return false;
    }

    /// <summary>
    /// Filled from the last successful update and empty until then.
    /// </summary>
    private List<string> _defectRequests = [];
}
