/*
 * Sets a client's SMS and email notification flags, both true unless set otherwise.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomNotificationsClientCommand
    {
        public string ClientId { get; set; }
        public bool SmsNotificationsEnabled { get; set; } = true;
        public bool EmailNotificationsEnabled { get; set; } = true;
    }
}
