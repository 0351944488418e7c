/*
 * Response wrapping a read-only list of InventorySapItemDefectResponse rows.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class InventorySapDataDefectResponse : BaseResponse
    {
        public IReadOnlyList<InventorySapItemDefectResponse> Items { get; set; }
    }
}
