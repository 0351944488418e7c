// Stand-in for the chain's API server: StoreOrdersClient routes (site/showcase orders and Ozon orders of
// a store: position statuses, UIN checks against the store's marked pieces, courier and safe-packet).
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace RetailServiceApi.Routes;

public static class StoreOrdersRoutes
{
    /// <summary>
    /// Position statuses that take the position out of the order (cancelled, missing or defective).
    /// </summary>
    static readonly StatusOrderEnum[] _dropped = { StatusOrderEnum.NotAvailable, StatusOrderEnum.NotEnough, StatusOrderEnum.Reject, StatusOrderEnum.Exception };

    public static void MapStoreOrders(this WebApplication app)
    {
        var api = app.MapGroup("api/StoreOrders");

        api.MapPost("GetConstants", (GetStoreOrderConstantsQuery q, StubState s) => s.OrderConstants);

        // "New" covers every order the store still has to process: site orders Created or Sent, Ozon
        // orders NotProcessed or PendingContinuation.
        api.MapPost("GetList", (GetOrdersQuery q, StubState s) =>
        {
            var states = q.StoreOrderStates ?? new List<StoreOrderStateEnum>();
            bool wanted(StoreOrderStateEnum? status, DateTime date, string number) =>
                (states.Count == 0 || states.Contains(status ?? StoreOrderStateEnum.New) || (states.Contains(StoreOrderStateEnum.New) && _isNew(status)))
                && (q.DateFrom == null || date >= q.DateFrom) && (q.DateTo == null || date <= q.DateTo)
                && (string.IsNullOrEmpty(q.SearchString) || number.Contains(q.SearchString.Trim()));
            var orders = s.StoreOrders.Where(o => o.StoreConsCode == q.StoreConsCode && wanted(o.Status, o.DateCreate, o.Number)).OrderByDescending(o => o.DateCreate).ToList();
            var ozon = s.OzonOrders.Where(o => o.StoreConsCode == q.StoreConsCode && wanted(o.Status, o.CreateDt, o.Number)).OrderBy(o => o.CollectBeforeDt).ToList();
            return new StoreOrderItems { StoreOrders = orders, OzonStoreOrders = ozon, Items = orders, TotalCount = orders.Count + ozon.Count };
        });

        api.MapPost("GetImageBytesBySapCodes", (GetImageBytesBySapCodesQuery q, StubState s) => new ImageBytesBySapCodes
        {
            PhotoFiles = (q.SapCodes ?? Enumerable.Empty<string>())
                .Distinct()
                .Select(code => (code, photo: s.MaterialBySapCode(code)?.PhotoBytesString))
                .Where(p => p.photo != null)
                .ToDictionary(p => p.code, p => Helpers.FromDataUrl(p.photo))
        });

        api.MapPost("GetItem", (GetOrderQuery q, StubState s) =>
            _order(s, q.OrderNumber?.ToString()) ?? new StoreOrderDto().Error("Заказ не найден"));

        api.MapPost("GetOzonItem", (GetOrderQuery q, StubState s) =>
            s.OzonOrders.FirstOrDefault(o => o.Id == q.OrderNumber) ?? new OzonStoreOrderDto().Error("Заказ ОЗОН не найден"));

        api.MapPost("ValidateUin", (ValidateUinCommand c, StubState s) =>
        {
            var error = _uinError(s, c.UinForPosition?.Uin, c.UinForPosition?.SapCode, c.StoreCode);
            return error == null ? new OrderResponse() : new OrderResponse().Error(error);
        });

        api.MapPost("UpdateOrder", (UpdateOrderCommand c, StubState s) =>
        {
            var result = new OrderResponse();
            var order = _order(s, c.StoreOrder?.Number);
            if (order == null)
            {
                return result.Error("Заказ не найден");
            }
            if (!_isNew(order.Status))
            {
                return result.Error("Заказ уже обработан");
            }
            var sent = c.StoreOrder.OrderPositions ?? new List<OrderPositionDto>();
            foreach (var position in order.OrderPositions)
            {
                var p = sent.FirstOrDefault(x => x.SapCode == position.SapCode);
                if (p?.StatusOrder == null)
                {
                    result.SetSummaryError("Укажите статус каждой позиции");
                }
                else if (p.StatusOrder == StatusOrderEnum.Unloaded && position.IsMarked && _uinError(s, p.Uin, position.SapCode.ToString(), order.StoreConsCode) is { } error)
                {
                    result.SetSummaryError($"{position.Name}: {error}");
                }
                else if (p.StatusOrder is StatusOrderEnum.NotAvailable or StatusOrderEnum.NotEnough && string.IsNullOrWhiteSpace(p.Message))
                {
                    result.SetSummaryError($"{position.Name}: укажите комментарий");
                }
            }
            if (!result.IsSuccess)
            {
                return result;
            }

            foreach (var position in order.OrderPositions)
            {
                var p = sent.First(x => x.SapCode == position.SapCode);
                position.StatusOrder = p.StatusOrder;
                position.Status = s.OrderConstants.StatusOrderTypes[p.StatusOrder.Value];
                position.Message = p.Message;
                position.IsUserEditedStatus = p.IsUserEditedStatus;
                position.InStock = !_dropped.Contains(p.StatusOrder.Value);
                position.Uin = p.Uin;
                if (p.StatusOrder == StatusOrderEnum.Unloaded && position.IsMarked)
                {
                    s.Uins.First(u => u.Uin == p.Uin).Sold = true;
                }
            }
            _setStatus(s, order, order.OrderPositions.All(p => _dropped.Contains(p.StatusOrder.Value))
                ? StoreOrderStateEnum.CanceledManually
                : order.OrderPositions.Any(p => p.StatusOrder == StatusOrderEnum.Unloaded)
                    ? StoreOrderStateEnum.Processing
                    : StoreOrderStateEnum.ZasymledComplete);
            result.StoreOrderDto = order;
            result.DefectRequests = _defectRequests(s, order.Number, order.OrderPositions.Where(p => p.StatusOrder == StatusOrderEnum.Reject).Select(p => p.Name));
            return result;
        });

        // Without a courier yet, the delivery service picks one of those the chain works with.
        api.MapPost("GetItemWithCourier", (SetCourierCommand c, StubState s) =>
        {
            var order = _order(s, c.NumberOrder.ToString());
            if (order == null)
            {
                return new OrderResponse().Error("Заказ не найден");
            }
            order.DeliveryDto ??= new DeliveryDto();
            if (order.DeliveryDto.CourierService == null || !s.OrderConstants.CourierServiceValues.ContainsKey(order.DeliveryDto.CourierService))
            {
                var couriers = s.OrderConstants.CourierServiceValues.Keys.Where(k => k != "ozon").ToList();
                order.DeliveryDto.CourierService = couriers[c.NumberOrder % couriers.Count];
            }
            return new OrderResponse { StoreOrderDto = order };
        });

        api.MapPost("SendPacket", (SendPacketCommand c, StubState s) =>
        {
            var order = _order(s, c.OrderNumber);
            if (order == null)
            {
                return new OrderResponse().Error("Заказ не найден");
            }
            if (order.Status != StoreOrderStateEnum.Processing)
            {
                return new OrderResponse().Error("Заказ не ожидает передачи курьеру");
            }
            var error = _packetError(s, c.NumberPacket, order.DeliveryDto?.CourierService);
            if (error != null)
            {
                return new OrderResponse().Error(error);
            }
            _setStatus(s, order, StoreOrderStateEnum.AwaitClient);
            Console.WriteLine($"Order {order.Number}: safe-packet {c.NumberPacket} handed to {order.DeliveryDto.CourierService}");
            return new OrderResponse { StoreOrderDto = order };
        });

        api.MapPost("UpdateOzonOrder", (UpdateNotProcessedOzonOrderCommand c, StubState s) =>
        {
            var result = new OrderResponse();
            var order = s.OzonOrders.FirstOrDefault(o => o.Id == c.OzonOrderId);
            if (order == null)
            {
                return result.Error("Заказ ОЗОН не найден");
            }
            if (!_isNew(order.Status))
            {
                return result.Error("Заказ уже обработан");
            }
            var sent = c.OrderPositions?.ToList() ?? new List<OzonOrderPositionRequestDto>();
            foreach (var position in order.OrderPositions)
            {
                var p = sent.FirstOrDefault(x => x.SapCode == position.SapCode);
                if (p?.Status == null)
                {
                    result.SetSummaryError("Укажите статус каждой позиции");
                }
                else if (p.Status == StatusOrderEnum.OpenOrder && _uinError(s, p.Uin, position.SapCode, order.StoreConsCode) is { } error)
                {
                    result.SetSummaryError($"{position.Name}: {error}");
                }
                else if (p.Status is StatusOrderEnum.Reject or StatusOrderEnum.Exception && string.IsNullOrWhiteSpace(p.Message))
                {
                    result.SetSummaryError($"{position.Name}: укажите комментарий");
                }
            }
            var inStock = sent.All(p => p.Status is StatusOrderEnum.Available or StatusOrderEnum.OpenOrder);
            if (c.Status == StoreOrderStateEnum.InDisposal && !inStock)
            {
                result.SetSummaryError("Передать в доставку можно только заказ, все позиции которого в наличии");
            }
            if (c.Status == StoreOrderStateEnum.InDisposal && !order.IsWarehouse && _packetError(s, c.SafePackage, "ozon") is { } packetError)
            {
                result.SetSummaryError(packetError);
            }
            if (!result.IsSuccess)
            {
                return result;
            }

            foreach (var position in order.OrderPositions)
            {
                var p = sent.First(x => x.SapCode == position.SapCode);
                position.Status = p.Status;
                position.Message = p.Message;
                position.InStock = p.Status is StatusOrderEnum.Available or StatusOrderEnum.OpenOrder;
                position.Uin = p.Uin;
                if (p.Status == StatusOrderEnum.OpenOrder && c.Status == StoreOrderStateEnum.InDisposal)
                {
                    s.Uins.First(u => u.Uin == p.Uin).Sold = true;
                }
            }
            order.SafePackage = c.Status == StoreOrderStateEnum.InDisposal ? c.SafePackage : null;
            order.Status = c.Status == StoreOrderStateEnum.InDisposal ? StoreOrderStateEnum.InDisposal : StoreOrderStateEnum.Cancel;
            order.StateName = s.OrderConstants.StoreOrdersStatuses[order.Status.Value];
            order.OperationDt = DateTime.Now;
            result.OzonStoreOrderDto = order;
            result.DefectRequests = _defectRequests(s, order.Number, order.OrderPositions.Where(p => p.Status == StatusOrderEnum.Reject).Select(p => p.Name));
            return result;
        });
    }

    static bool _isNew(StoreOrderStateEnum? status) =>
        status is StoreOrderStateEnum.Created or StoreOrderStateEnum.Sent or StoreOrderStateEnum.NotProcessed or StoreOrderStateEnum.PendingContinuation;

    static StoreOrderDto _order(StubState s, string number) => s.StoreOrders.FirstOrDefault(o => number != null && o.Number == number);

    static void _setStatus(StubState s, StoreOrderDto order, StoreOrderStateEnum status)
    {
        order.Status = status;
        order.StateName = s.OrderConstants.StoreOrdersStatuses[status];
        order.StatusName = order.StateName;
    }

    /// <summary>
    /// Why a UIN can't go with a position: wrong length, unknown, another product, another store or sold.
    /// </summary>
    static string _uinError(StubState s, string uin, string sapCode, string storeConsCode)
    {
        if (uin?.Length != Constants.UinLength)
        {
            return $"УИН должен состоять из {Constants.UinLength} символов";
        }
        var piece = s.Uins.FirstOrDefault(u => u.Uin == uin);
        return piece == null ? "УИН не найден"
            : piece.SapCode.TrimStart('0') != sapCode?.TrimStart('0') ? "УИН принадлежит другому товару"
            : piece.StoreConsCode != storeConsCode ? "Изделие с этим УИН числится в другом магазине"
            : piece.Sold ? "Изделие с этим УИН уже продано"
            : null;
    }

    static string _packetError(StubState s, string packet, string courierService)
    {
        if (courierService == null || !s.OrderConstants.CourierServiceValues.TryGetValue(courierService, out var courier))
        {
            return "Курьерская служба не назначена";
        }
        if (string.IsNullOrWhiteSpace(packet))
        {
            return "Укажите номер сейф-пакета";
        }
        return courier.ValidNumLenght != -1 && packet.Trim().Length != courier.ValidNumLenght
            ? $"Номер сейф-пакета для {courier.Name} должен состоять из {courier.ValidNumLenght} символов"
            : null;
    }

    /// <summary>
    /// A defect request is opened for each position marked defective; the numbers are shown to the user.
    /// </summary>
    static List<string> _defectRequests(StubState s, string orderNumber, IEnumerable<string> names) =>
        names.Select(name => $"№ {s.NextId()} ({name}, заказ {orderNumber})").ToList();
}
