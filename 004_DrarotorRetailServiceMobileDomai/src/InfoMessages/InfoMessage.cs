/*
 * Typed text message with a flag recording whether it has been shown.
 */
namespace Drarotor.RetailService.Mobile.Domain.InfoMessages
{
    public class InfoMessage : BaseResponse
    {
        public string Text { get; set; }
        public InfoMessageType Type { get; set; }
        public bool IsShown { get; set; }
    }
}
