/*
 * One line keyed by MaterialClassificationID with class and group names, plus the three
 * InventoryItem stock counts as plain integers.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class InventoryBookLineDefectResponse
    {
        public int MaterialClassificationID { get; set; }
        public string ClassName { get; set; }
        public string GroupName { get; set; }
        public int StockMorningQuanity { get; set; }
        public int StockEveningQuantity { get; set; }
        public int StockMorningSafeBrakQuantity { get; set; }
    }
}
