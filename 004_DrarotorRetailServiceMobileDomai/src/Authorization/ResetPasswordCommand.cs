/*
 * Reset input of a login and a phone number, with no MediatR interface.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class ResetPasswordCommand
    {
        public string ResetLogin { get; set; }
        public string PhoneNumber { get; set; }
    }
}
