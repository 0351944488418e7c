/*
 * Has only one value, 1, so the default 0 is not a named member.
 */
namespace Drarotor.RetailService.Mobile.Domain.InfoMessages
{
    public enum InfoMessageType
    {
        HomeAttention = 1
    }
}
