/*
 * Asks for the order history of the shop given by ShopCode.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomShopHistoryRequest
    {
        public string ShopCode { get; set; }
    }
}
