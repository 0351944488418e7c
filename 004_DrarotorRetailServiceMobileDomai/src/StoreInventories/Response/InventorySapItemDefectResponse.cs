/*
 * Three stock counts per MaterialClassificationID, without the class and group names that
 * InventoryBookLineDefectResponse carries.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class InventorySapItemDefectResponse
    {
        public int MaterialClassificationID { get; set; }
        public int StockMorningQuanity { get; set; }
        public int StockEveningQuantity { get; set; }

        public int StockMorningSafeBrakQuantity { get; set; }
    }
}
