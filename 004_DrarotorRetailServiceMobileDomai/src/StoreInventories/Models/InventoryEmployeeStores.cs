/*
 * Response holding a read-only list of StoreShortInfo, which offers no add or remove through its
 * interface.
 */
using System.Collections.Generic;
using Drarotor.RetailService.Mobile.Domain.Stores;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models
{
    public class InventoryEmployeeStores : BaseResponse
    {
        public IReadOnlyList<StoreShortInfo> Items { get; set; }
    }
}
