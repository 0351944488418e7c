/*
 * One material row with its photo as a string, its codes, name and group, plus arrival, audit and
 * move counts and a decimal AllSellTMC total.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;

public class InventorySalesReviseByTMC
{
    public string PhotoBytesString { get; set; }
    public string MaterialSapCode { get; set; }
    public string MaterialBarCode { get; set; }
    public string MaterialName { get; set; }
    public string GroupName { get; set; }

    public int ArrivalCount { get; set; }
    public int AuditArrivalCount { get; set; }
    public int AuditDepartCount { get; set; }
    public decimal AllSellTMC { get; set; }
    public int MoveAll { get; set; }
}
