/*
 * Report groupings; None is zero and the later members take 1 to 7 implicitly, in declaration
 * order.
 */
namespace Drarotor.RetailService.Common.Domain.TimeSheets;

public enum TreasuryReportGroupType
{
    None = 0,
    ByStore,
    ByDate,
    ByStoreGroup,
    ByStoreDate,
    ByStoreGroupDate,
    ByTerritorialDirection,
    ByTerritorialDirectionDate
}
