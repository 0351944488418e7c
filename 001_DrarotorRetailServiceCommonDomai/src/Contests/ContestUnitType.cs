/*
 * Units a contest figure can carry; Rub, being zero, is the default.
 */
namespace Drarotor.RetailService.Common.Domain.Contests;

public enum ContestUnitType
{
    Rub = 0,
    Piece = 1,
    Percent = 2
}
