/*
 * Request carrying a whole OzonStoreOrderDto plus its id, a StoreOrderStateEnum status,
 * per-position changes as OzonOrderPositionRequestDto and a SafePackage string.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class UpdateNotProcessedOzonOrderCommand : BaseRequest
{
    public OzonStoreOrderDto OzonStoreOrder { get; set; }
    public int OzonOrderId { get; set; }
    public StoreOrderStateEnum Status { get; set; }

    public IEnumerable<OzonOrderPositionRequestDto> OrderPositions { get; set; }

    public string SafePackage { get; set; }
}
