/*
 * Contest statuses; None is zero, the default for any unset value.
 */
namespace Drarotor.RetailService.Common.Domain.Contests;

public enum ContestStatusType
{
    None = 0,
    Active = 1,
    Deleted = 2,
    Completed = 3
}
