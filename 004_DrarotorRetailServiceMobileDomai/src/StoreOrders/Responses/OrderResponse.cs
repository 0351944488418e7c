/*
 * Response holding a StoreOrderDto, an OzonStoreOrderDto and DefectRequests. DefectRequests starts
 * as an empty list, so items can be added without a null check.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses
{
    public class OrderResponse : BaseResponse
    {
        public StoreOrderDto StoreOrderDto { get; set; }
        public OzonStoreOrderDto OzonStoreOrderDto { get; set; }

        public List<string> DefectRequests { get; set; } = new();
    }
}
