/*
 * Winner selection modes; Best is zero and therefore the default.
 */
namespace Drarotor.RetailService.Common.Domain.Contests;

public enum ContestWinnerSelectionType
{
    Best = 0,
    Threshold = 1,
    ThresholdWithLimit = 2
}
