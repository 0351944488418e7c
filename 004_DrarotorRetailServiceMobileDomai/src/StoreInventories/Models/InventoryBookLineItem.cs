/*
 * One inventory line keyed by MaterialClassificationID, with class and group names and two
 * InventoryItem count sets, Data and DataSap.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

public class InventoryBookLineItem
{
    public int MaterialClassificationID { get; set; }
    public string ClassName { get; set; }
    public string GroupName { get; set; }
    public InventoryItem Data { get; set; }
    public InventoryItem DataSap { get; set; }

}
