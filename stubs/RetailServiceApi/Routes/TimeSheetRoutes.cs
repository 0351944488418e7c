// Stand-in for the chain's API server: TimeSheetClient routes (performance indicators from the daily rows
// of each store and employee: today, this month and last month, with the employee's shares of the
// store's sales; directors also see the stores of their group and the employees of a store).
using Drarotor.RetailService.Common.Domain.Employees;
using Drarotor.RetailService.Common.Domain.TimeSheets;
using Drarotor.RetailService.Mobile.Domain.TimeSheets;

namespace RetailServiceApi
{
    public partial class StubState
    {
        // Seeded: a store's plan and daily indicators (by store cons code), an employee's daily figures
        // (by employee code).
        public Dictionary<string, TimeSheetStoreRecord> TimeSheetStores { get; set; } = new();
        public Dictionary<string, List<TimeSheetInfo>> TimeSheetDays { get; set; } = new();
    }

    public class TimeSheetStoreRecord
    {
        public TimeSheetStorePlan Plan { get; set; }
        public List<TimeSheetStoreInfo> Days { get; set; } = new();
    }
}

namespace RetailServiceApi.Routes
{
    public static class TimeSheetRoutes
    {
        static readonly EmployeeGroupType[] _directors =
        {
            EmployeeGroupType.StoreDirector, EmployeeGroupType.StoreGroupDirector,
            EmployeeGroupType.TerritorialDirectionDirector, EmployeeGroupType.RetailDirector
        };

        public static void MapTimeSheet(this WebApplication app)
        {
            var api = app.MapGroup("api/TimeSheet");

            // No selection: the employee's own figures and store. A selected store: its indicators and
            // employees. A selected employee: that employee's figures.
            api.MapPost("GetTimeSheet", (GetTimeSheetQuery q, HttpContext ctx, StubState s) =>
            {
                var me = ctx.Me().Profile;
                var groups = me.EmployeeGroups ?? new HashSet<byte>();
                var isDirector = _directors.Any(g => groups.Contains((byte)g));
                var seesAllStores = groups.Contains((byte)EmployeeGroupType.TerritorialDirectionDirector) || groups.Contains((byte)EmployeeGroupType.RetailDirector);
                var isRoot = q.SelectedEmployeeCode == null && q.SelectedStoreCode == null;
                var result = new TimeSheet { CurrentDate = DateTime.Today, HeaderCaption = "Показатели", HideAbsoluteValues = !isDirector };
                if (!isRoot && !isDirector)
                {
                    return result.Error("Показатели других сотрудников и объектов доступны только руководителям");
                }

                var employee = isRoot ? me : s.Employees.Select(e => e.Profile).FirstOrDefault(e => e.EmployeeCode == q.SelectedEmployeeCode);
                var storeCode = q.SelectedStoreCode ?? (isRoot ? q.StoreConsCode : "4" + employee?.ShopCode);
                var store = s.Store(storeCode);
                if (employee != null)
                {
                    result.EmployeeFullName = employee.FullName;
                    _fillPersonal(s, result, employee.EmployeeCode, storeCode);
                }
                if (store != null && q.SelectedEmployeeCode == null)
                {
                    result.StoreAddress = store.Address;
                    result.StoreViewHeader = $"{store.ConsCode} - {store.Address}";
                    _fillStore(s, result, storeCode);
                    if (isDirector)
                    {
                        result.EmployeeInfos = s.Employees.Select(e => e.Profile)
                            .Where(e => "4" + e.ShopCode == storeCode && e.EmployeeCode != me.EmployeeCode)
                            .Select(e => new TimeSheetEmployeeShortInfo { EmployeeCode = e.EmployeeCode, FullName = e.FullName, Position = e.Position })
                            .ToArray();
                    }
                }
                if (isRoot && isDirector)
                {
                    result.Stores = s.Stores
                        .Where(st => s.TimeSheetStores.ContainsKey(st.ConsCode) && (seesAllStores || st.Group == store?.Group))
                        .Select(st => _shortInfo(s, st))
                        .ToArray();
                }
                return result;
            });
        }

        static bool _isThisMonth(DateTime? date) => date?.Year == DateTime.Today.Year && date?.Month == DateTime.Today.Month;

        static bool _isLastMonth(DateTime? date) =>
            date?.Year == DateTime.Today.AddMonths(-1).Year && date?.Month == DateTime.Today.AddMonths(-1).Month;

        static void _fillPersonal(StubState s, TimeSheet result, string employeeCode, string storeCode)
        {
            var days = s.TimeSheetDays.GetValueOrDefault(employeeCode) ?? new List<TimeSheetInfo>();
            // The store's figures are the sums over all of its employees, for the shares.
            var storeDays = s.Employees.Select(e => e.Profile)
                .Where(e => "4" + e.ShopCode == storeCode)
                .SelectMany(e => s.TimeSheetDays.GetValueOrDefault(e.EmployeeCode) ?? new List<TimeSheetInfo>())
                .ToList();
            TimeSheetInfo share(List<TimeSheetInfo> mine, DateTime? date, Func<DateTime?, bool> period)
            {
                var sum = _sum(mine, date);
                var store = _sum(storeDays.Where(d => period(d.Date)).ToList(), date);
                sum.ShareRetailSalesAmount = _ratio(sum.RetailSalesAmount, store.RetailSalesAmount);
                sum.ShareRetailVVRedemptionsAmount = _ratio(sum.RetailVVRedemptionsAmount, store.RetailVVRedemptionsAmount);
                sum.ShareRetailCreditAmount = _ratio(sum.RetailCreditAmount, store.RetailCreditAmount);
                return sum;
            }

            var today = days.Where(d => d.Date?.Date == DateTime.Today).ToList();
            var thisMonth = days.Where(d => _isThisMonth(d.Date)).OrderByDescending(d => d.Date).ToList();
            var lastMonth = days.Where(d => _isLastMonth(d.Date)).OrderByDescending(d => d.Date).ToList();
            result.CurrentDayInfo = share(today, DateTime.Today, d => d?.Date == DateTime.Today);
            result.CurrentMonthInfo = share(thisMonth, null, _isThisMonth);
            result.CurrentMonthDetail = thisMonth.Select(d => share(new() { d }, d.Date, x => x?.Date == d.Date?.Date)).ToArray();
            result.PreviousMonthInfo = share(lastMonth, null, _isLastMonth);
            result.PreviousMonthDetail = lastMonth.Select(d => share(new() { d }, d.Date, x => x?.Date == d.Date?.Date)).ToArray();
        }

        static void _fillStore(StubState s, TimeSheet result, string storeCode)
        {
            if (!s.TimeSheetStores.TryGetValue(storeCode, out var record))
            {
                return;
            }
            var thisMonth = record.Days.Where(d => _isThisMonth(d.Date)).OrderByDescending(d => d.Date).ToArray();
            var lastMonth = record.Days.Where(d => _isLastMonth(d.Date)).OrderByDescending(d => d.Date).ToArray();
            var today = record.Days.FirstOrDefault(d => d.Date?.Date == DateTime.Today);
            result.StoreInfo = _average(thisMonth);
            result.StoreInfoDetail = thisMonth;
            result.PreviousMonthStoreInfo = _average(lastMonth);
            result.PreviousMonthStoreInfoDetail = lastMonth;
            result.CurrentDayStorePlan = new TimeSheetStorePlan
            {
                Date = DateTime.Today,
                MonthRevenuePlan = record.Plan.MonthRevenuePlan,
                ShareVVRevenuePlan = record.Plan.ShareVVRevenuePlan,
                SalesShareOFLoansChecksPlan = record.Plan.SalesShareOFLoansChecksPlan,
                PeriodRevenuePlanExecution = today?.PeriodRevenuePlanExecution ?? 0,
                // What is left of the month's plan after the share already done.
                RevenueRemainderOfPlan = Math.Round(record.Plan.MonthRevenuePlan * (1 - (result.StoreInfo?.MonthRevenuePlanExecution ?? 0)), 2),
                IsActual = today != null
            };
        }

        static TimeSheetStoreShortInfo _shortInfo(StubState s, StoreRecord store)
        {
            var days = s.TimeSheetStores[store.ConsCode].Days;
            return new TimeSheetStoreShortInfo
            {
                StoreId = store.StoreId,
                StoreConsSapCode = store.ConsCode,
                Address = store.Address,
                StoreGroup = store.Group,
                PeriodRevenuePlanExecutionToday = days.FirstOrDefault(d => d.Date?.Date == DateTime.Today)?.PeriodRevenuePlanExecution ?? 0,
                PeriodRevenuePlanExecution = _average(days.Where(d => _isThisMonth(d.Date)).ToArray())?.PeriodRevenuePlanExecution ?? 0
            };
        }

        static TimeSheetInfo _sum(List<TimeSheetInfo> days, DateTime? date) => new()
        {
            Date = date,
            RetailSalesCount = days.Sum(d => d.RetailSalesCount),
            RetailSalesAmount = days.Sum(d => d.RetailSalesAmount),
            RetailVVRedemptionsCount = days.Sum(d => d.RetailVVRedemptionsCount),
            RetailVVRedemptionsAmount = days.Sum(d => d.RetailVVRedemptionsAmount),
            RetailCreditCount = days.Sum(d => d.RetailCreditCount),
            RetailCreditAmount = days.Sum(d => d.RetailCreditAmount),
            RetailReturnAmount = days.Sum(d => d.RetailReturnAmount),
            PawnAmount = days.Sum(d => d.PawnAmount),
            PawnPercentAmount = days.Sum(d => d.PawnPercentAmount),
            PawnPercentOnlineAmount = days.Sum(d => d.PawnPercentOnlineAmount)
        };

        static decimal? _ratio(decimal part, decimal whole) => whole == 0 ? null : Math.Round(part / whole, 4);

        /// <summary>
        /// The month's indicators as the mean of its days; null for a month without days.
        /// </summary>
        static TimeSheetStoreInfo _average(TimeSheetStoreInfo[] days) => days.Length == 0 ? null : new()
        {
            Date = days.Max(d => d.Date),
            IsActual = days.Any(d => d.Date?.Date == DateTime.Today),
            PeriodRevenuePlanExecution = days.Average(d => d.PeriodRevenuePlanExecution),
            ShareSalesRevenueOSN = days.Average(d => d.ShareSalesRevenueOSN),
            ShareVVRevenue = days.Average(d => d.ShareVVRevenue),
            ShareVVRevenuePlan = days.Average(d => d.ShareVVRevenuePlan),
            RevenueValueLFLMonth = days.Average(d => d.RevenueValueLFLMonth),
            SalesShareOFLoansChecks = days.Average(d => d.SalesShareOFLoansChecks),
            SalesShareOFLoansChecksPlan = days.Average(d => d.SalesShareOFLoansChecksPlan),
            AverageCheck = Math.Round(days.Average(d => d.AverageCheck), 2),
            MonthRevenuePlanExecution = days.OrderBy(d => d.Date).Last().MonthRevenuePlanExecution,
            PeriodNewLoansPlanExecution = days.Average(d => d.PeriodNewLoansPlanExecution),
            PeriodTreasuryPercentPlanExecution = days.Average(d => d.PeriodTreasuryPercentPlanExecution)
        };
    }
}
