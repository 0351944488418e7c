/*
 * Lists the two scopes a contest can use: personal or store.
 */
namespace Drarotor.RetailService.Common.Domain.Contests;

public enum ContestSpreadType
{
    Personal = 0,
    Store = 1
}
