/*
 * Wraps a shop's order history and reports a count and a total over paid orders.
 */
using System.Collections.Generic;
using System.Linq;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomShopHistoryModel : BaseResponse
    {
        public List<RtomShopHistoryOrderModel> Orders { get; set; }
        
        /// <summary>
        /// Orders must be non-null here, and an order whose Payed is null or empty is left out of
        /// both the count and the total; with no such orders the total is 0.
        /// </summary>
        public int OrdersCount => Orders.Where(o => !string.IsNullOrEmpty(o.Payed)).Count();
        
        public decimal TotalPrice => Orders.Where(o => !string.IsNullOrEmpty(o.Payed)).Sum(o => o.Price);
    }
}
