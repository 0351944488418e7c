/*
 * Command carrying SapOrderIds, a sequence of long ids that is null unless assigned.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;

public class CreateShipDefectCommand
{
    public IEnumerable<long> SapOrderIds { get; set; }
}
