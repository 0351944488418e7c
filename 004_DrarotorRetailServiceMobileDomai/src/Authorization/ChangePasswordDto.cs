/*
 * Has the same five properties as ChangePasswordCommand, so values can be copied across by name.
 * Neither type depends on the other.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class ChangePasswordDto
    {
        public string Login { get; set; }
        public string PhoneNumber { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
