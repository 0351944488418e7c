/*
 * Extends the head response with GroupsJewl and Groups lists and two sets of three Result counts,
 * one set prefixed UI and one prefixed All.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class InventoryBookHeadItemDefectResponse : InventoryBookHeadDefectResponse
    {
        public List<GroupItemDefectResponse> GroupsJewl { get; set; }

        public List<GroupItemDefectResponse> Groups { get; set; }
        public int ResultUIStockMorningQuanity { get; set; }
        public int ResultUIStockMorningSafeBrakQuantity { get; set; }
        public int ResultUIStockEveningQuantity { get; set; }
        /// <summary>
        /// Second set of the same three counts, told apart from the UI set only by its All prefix.
        /// </summary>
        public int ResultAllStockMorningQuanity { get; set; }
        public int ResultAllStockMorningSafeBrakQuantity { get; set; }
        public int ResultAllStockEveningQuantity { get; set; }
    }
}
