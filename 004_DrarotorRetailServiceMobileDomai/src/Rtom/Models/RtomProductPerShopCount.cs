/*
 * One shop's address and its count for the requested product.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomProductPerShopCount
    {
        public string ShopAddress { get; set; }
        public int Count { get; set; }
    }
}
