/*
 * Response holding plain lists of StoreOrderItemDefect and OzonStoreOrderItemDefect, without the
 * paginated base that StoreOrderItems has.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses
{
    public class StoreOrderItemsDataDefect : BaseResponse
    {
        public List<StoreOrderItemDefect> StoreOrders { get; set; }
        public List<OzonStoreOrderItemDefect> OzonStoreOrders { get; set; }
    }
}
