/*
 * Asks to set an email on a client's discount, with the client given by ClientId.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomSetEmailToDiscountCommand : BaseRequest
    {
        public string ClientId { get; set; }
        public string Email { get; set; }
    }
}
