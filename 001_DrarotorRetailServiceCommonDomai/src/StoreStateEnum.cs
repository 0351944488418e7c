/*
 * Store states start at 1, so zero matches no named member.
 */
namespace Drarotor.RetailService.Common.Domain
{
    public enum StoreStateEnum
    {
        Closed = 1,
        Open = 2,
        New = 3,
        Reconstruct = 4
    }
}
