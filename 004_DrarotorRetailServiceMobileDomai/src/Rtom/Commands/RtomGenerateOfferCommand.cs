/*
 * Asks for an offer on a client's items, given by SAP code and store type, with no coupon.
 */
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomGenerateOfferCommand : BaseRequest
    {
        public string ClientId { get; set; }

        public RtomSapCodeInfo[] SapCodes { get; set; }
    }
}
