/*
 * Group header with full and short names and three Result stock counts. GroupItemDefectResponse
 * extends it with line items.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class GroupDefectResponse
    {
        public string GroupName { get; set; }

        public string ShortGroupName { get; set; }
        public int ResultStockMorningQuanity { get; set; }
        public int ResultStockMorningSafeBrakQuantity { get; set; }
        public int ResultStockEveningQuantity { get; set; }
    }
}
