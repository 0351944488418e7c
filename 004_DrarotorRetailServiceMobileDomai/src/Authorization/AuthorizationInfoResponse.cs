/*
 * Command result with a nullable first-login flag, so the flag may be left unset.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class AuthorizationInfoResponse : CommandResponse
    {
        public bool? IsFirstLogin { get; set; }
    }
}
