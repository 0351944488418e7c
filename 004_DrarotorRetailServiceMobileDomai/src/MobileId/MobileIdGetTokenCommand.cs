/*
 * Request for a token, carrying the Guid and code pair plus the phone and a RememberMe flag.
 */
namespace Drarotor.RetailService.Mobile.Domain.MobileId
{
    public class MobileIdGetTokenCommand : BaseRequest
    {
        public string Guid { get; set; }
        
        public string Code { get; set; }
        
        public string Phone { get; set; }
        
        public bool RememberMe { get; set; }
    }
}
