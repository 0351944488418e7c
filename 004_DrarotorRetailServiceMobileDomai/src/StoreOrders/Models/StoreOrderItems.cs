/*
 * Paginated list of StoreOrderDto that also carries separate StoreOrders and OzonStoreOrders lists
 * beside what the base type holds.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain.StoreOrders;

namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Models
{
    public class StoreOrderItems : PaginatedList<StoreOrderDto>
    {
        public List<StoreOrderDto> StoreOrders { get; set; }
        public List<OzonStoreOrderDto> OzonStoreOrders { get; set; }
    }
}
