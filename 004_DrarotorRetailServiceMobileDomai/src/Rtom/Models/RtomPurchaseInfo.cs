/*
 * Pairs a purchase id with the cheque email and the agreement flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomPurchaseInfo
    {
        public string PurchaseId { get; set; }
        public string ChequeEmail { get; set; }
        public bool IsAgree { get; set; }
    }
}
