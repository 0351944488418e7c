/*
 * Adds a list of InventoryBookLineItemDefectResponse lines to the inherited group header fields.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class GroupItemDefectResponse : GroupDefectResponse
    {
        public List<InventoryBookLineItemDefectResponse> Items { get; set; }
    }
}
