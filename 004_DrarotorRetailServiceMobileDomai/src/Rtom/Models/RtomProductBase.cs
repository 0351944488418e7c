/*
 * Shared product fields for product and history items; Price is nullable, so a product can lack a
 * price.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomProductBase : BaseResponse
    {
        public string Name { get; set; }

        public string BarCode { get; set; }

        public string SapCode { get; set; }

        public decimal? Price { get; set; }

        public decimal Discount { get; set; }
        
        public string PhotoBytesString { get; set; }
        
        public bool IsLoading { get; set; }
    }
}
