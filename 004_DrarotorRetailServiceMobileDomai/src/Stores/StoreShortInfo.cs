/*
 * Short store record with an integer StoreId and string StoreConsSapCode, address and store group.
 */
namespace Drarotor.RetailService.Mobile.Domain.Stores;

public class StoreShortInfo
{
    public int StoreId { get; set; }

    public string StoreConsSapCode { get; set; }

    public string Address { get; set; }

    public string StoreGroup { get; set; }
}
