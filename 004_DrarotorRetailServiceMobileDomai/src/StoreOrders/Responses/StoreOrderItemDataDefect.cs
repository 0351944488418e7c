/*
 * Response holding one StoreOrderItemDefect and one OzonStoreOrderItemDefect, each null unless
 * assigned.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses
{
    public class StoreOrderItemDataDefect : BaseResponse
    {
        public StoreOrderItemDefect StoreOrderDto { get; set; }
        public OzonStoreOrderItemDefect OzonStoreOrderDto { get; set; }
    }
}
