/*
 * Carries one email address to check, with no base request type.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomCheckEmailCommand
    {
        public string Email { get; set; }
    }
}
