/*
 * Places a purchase for a client's items by SAP code; it repeats the basket calculation fields and
 * adds bonus use, cheque email, agreement and credit flags.
 */
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomPurchaseCommand : BaseRequest
    {
        public string ClientId { get; set; }

        public RtomSapCodeInfo[] SapCodes { get; set; }

        public string Coupon { get; set; }

        public bool AllowUseBonuses { get; set; }
        
        public string ChequeEmail { get; set; }
        
        public bool IsAgree { get; set; }
        
        public bool IsCredit { get; set; }
    }
}
