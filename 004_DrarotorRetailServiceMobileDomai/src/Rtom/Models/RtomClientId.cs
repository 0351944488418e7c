/*
 * Returns a client's id together with the client's phone number.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomClientId : BaseResponse
    {
        public string ClientId { get; set; }
        public string ClientPhone { get; set; }
    }
}
