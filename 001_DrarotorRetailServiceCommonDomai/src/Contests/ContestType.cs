/*
 * Measures a contest can be scored on, numbered explicitly 0 to 9; SalesCount, being zero, is the
 * default.
 */
namespace Drarotor.RetailService.Common.Domain.Contests;

public enum ContestType
{
    SalesCount = 0,
    SalesSum = 1,
    SalesOnCreditCount = 2,
    SalesOnCreditSum = 3,
    RedemptionSumVV = 4,
    RedemptionCountVV = 5,
    MaxSum = 6,
    SalesRevenuePlan = 7,
    ShareVVRevenuePlan = 8,
    SalesShareOFLoansChecksPlan = 9
}
