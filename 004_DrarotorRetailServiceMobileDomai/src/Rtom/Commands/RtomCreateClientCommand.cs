/*
 * Creates a client using exactly the base profile fields and nothing more.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Commands
{
    public class RtomCreateClientCommand : RtomClientBaseCommand
    {
    }
}
