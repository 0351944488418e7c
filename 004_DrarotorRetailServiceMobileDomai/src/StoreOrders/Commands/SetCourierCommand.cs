/*
 * Request whose only own field is the integer NumberOrder.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands
{
    public class SetCourierCommand : BaseRequest
    {
        public int NumberOrder { get; set; }
    }
}
