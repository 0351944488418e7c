/*
 * Request carrying two StoreOrderDto instances, StoreOrder and StoreOrderDefect, plus the
 * StoreOrderConstantsDto lookup tables.
 */
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands
{
    public class UpdateOrderCommand : BaseRequest
    {
        public StoreOrderDto StoreOrder { get; set; }
        public StoreOrderDto StoreOrderDefect { get; set; }
        public StoreOrderConstantsDto StoreOrderConstants { get; set; }
    }
}
