/*
 * Adds no members. It only names the line type that GroupItemDefectResponse lists.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Response
{
    public class InventoryBookLineItemDefectResponse : InventoryBookLineDefectResponse
    {
    }
}
