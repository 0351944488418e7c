/*
 * Contest states; None is zero, so an unset value reads as None.
 */
namespace Drarotor.RetailService.Common.Domain.Contests;

public enum ContestStateType
{
    None = 0,
    ActiveCurrent = 1,
    ActiveComing = 2,
    Archive = 3,
    OnModeration = 4
}
