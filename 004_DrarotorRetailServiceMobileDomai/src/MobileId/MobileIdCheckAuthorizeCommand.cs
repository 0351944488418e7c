/*
 * Request pairing a Guid, as returned in MobileIdAuthorizeCode, with the entered code.
 */
namespace Drarotor.RetailService.Mobile.Domain.MobileId
{
    public class MobileIdCheckAuthorizeCommand : BaseRequest
    {
        public string Guid { get; set; }
        
        public string Code { get; set; }
    }
}
