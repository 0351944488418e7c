/*
 * Request asking for an authorization code for the given phone number.
 */
namespace Drarotor.RetailService.Mobile.Domain.MobileId
{
    public class MobileIdAuthorizeCodeCommand : BaseRequest
    {
        public string Phone { get; set; }
    }
}
