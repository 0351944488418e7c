/*
 * Response wrapping a read-only list of InventorySalesReviseByTMC rows.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models
{
    public class InventorySalesReviceByTMCItems : BaseResponse
    {
        public IReadOnlyList<InventorySalesReviseByTMC> Items { get; set; }
    }
}
