/*
 * Three integer stock counts (morning, morning SafeBrak and evening), each zero unless set.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

public class InventoryItem
{
    public int StockMorningQuanity { get; set; }
    public int StockMorningSafeBrakQuantity { get; set; }
    public int StockEveningQuantity { get; set; }
}
