/*
 * Plain input that carries the old password and the new one twice. It implements no MediatR
 * interface and holds no checks of its own.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class ChangePasswordCommand
    {
        public string Login { get; set; }
        public string PhoneNumber { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
