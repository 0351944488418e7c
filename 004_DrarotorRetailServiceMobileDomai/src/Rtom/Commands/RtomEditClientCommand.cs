/*
 * Edits a client: the base profile fields plus the ClientId to change.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomEditClientCommand : RtomClientBaseCommand
    {
        public string ClientId { get; set; }
    }
}
