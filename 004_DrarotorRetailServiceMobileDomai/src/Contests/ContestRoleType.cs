/*
 * Four contest role values numbered 1 to 4, with none at 0.
 */
namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public enum ContestRoleType
    {
        SimleEmployee = 1,
        StoreGroupDirector = 2,
        TerritorialDirectionDirector = 3,
        RetailDirector = 4
    }
}
