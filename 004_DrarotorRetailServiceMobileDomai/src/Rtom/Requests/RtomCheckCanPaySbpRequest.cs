/*
 * Asks whether an order can be paid by SBP, given the order number and shop code.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomCheckCanPaySbpRequest
    {
        public string OrderNumber { get; set; }
        public string ShopCode { get; set; }
    }
}
