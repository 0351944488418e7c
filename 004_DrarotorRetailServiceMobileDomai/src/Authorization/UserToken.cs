/*
 * Token result. HasError is derived rather than stored: it is true only when Message has
 * non-whitespace text, so a Message of "  " means no error.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class UserToken
    {
        public string AccessToken { get; set; }
        public string AccessTokenScheme { get; set; }
        public bool HasError => !string.IsNullOrWhiteSpace(Message);
        public string Message { get; set; }
    }
}
