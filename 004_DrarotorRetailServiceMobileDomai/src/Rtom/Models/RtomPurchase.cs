/*
 * Returns a purchase result as three reserve id strings.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomPurchase : BaseResponse
    {
        public string ReserveId { get; set; }
        public string ReserveCleanId { get; set; }
        public string ReservePawnId { get; set; }
    }
}
