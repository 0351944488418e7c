/*
 * Phone and device id fields inherited by the authorization requests below.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class AuthorizationBase
    {
        public string MobilePhone { get; set; }
        public string DeviceId { get; set; }
    }
}
