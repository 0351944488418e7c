/*
 * Head fields shared with InventoryBookHeadItemDefectResponse: the operation date and a nullable
 * check time.
 */
using System;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class InventoryBookHeadDefectResponse : BaseResponse
    {
        public DateTime DateOperation { get; set; }

        public DateTime? IsCheckDateTime { get; set; }
    }
}
