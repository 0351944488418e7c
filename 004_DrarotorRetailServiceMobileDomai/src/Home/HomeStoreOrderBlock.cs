/*
 * Store-order block identified by a string Number and an optional OzonId. Both item objects are
 * created empty up front so neither starts null, and it also holds a count and constants that
 * start null.
 */
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeStoreOrderBlock : HomeBlockLoading
    {
        public string Number { get; set; }
        public int? OzonId { get; set; }
        public StoreOrderDto Item { get; set; } = new StoreOrderDto();
        public OzonStoreOrderDto OzonItem { get; set; } = new OzonStoreOrderDto();
        public int Count { get; set; }
        public StoreOrderConstantsDto Constants { get; set; }
    }
}
