/*
 * Asks to price a client's basket, with items given by SAP code and store type, plus a coupon
 * string.
 */
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomCalcBasketCommand : BaseRequest
    {
        public string ClientId { get; set; }

        public RtomSapCodeInfo[] SapCodes { get; set; }
        
        public string Coupon { get; set; }
    }
}
