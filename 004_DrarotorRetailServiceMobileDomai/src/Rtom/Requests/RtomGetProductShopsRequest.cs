/*
 * Asks which shops hold a product, by SAP code and a shop code.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomGetProductShopsRequest : BaseRequest
    {
        public string SapCode { get; set; }
        public string ShopCode { get; set; }
    }
}
