using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.TimeSheets;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

/// <summary>
/// Индикатор выполнения плана по точке.
/// </summary>
public partial class TimeSheetStoreIndicator
{
    /// <summary>
    /// Детальная аналитика (по дням).
    /// </summary>
    [Parameter]
    public TimeSheetStoreInfo[] StoreInfoDetail
    {
        get => _storeInfoDetail;
        // The setter does not just store the value. It also precomputes the per-row text colour
        // classes, so the markup never calls the helpers while rendering.
        set => _initTimeSheetStoreInfoDetail(value);
    }
    
    /// <summary>
    /// Детальная аналитика (по дням).
    /// </summary>
    private TimeSheetStoreInfo[] _storeInfoDetail { get; set; }
    
    /// <summary>
    /// Аналитика по сводке.
    /// </summary>
    [Parameter]
    public TimeSheetStoreInfo StoreInfoSummary
    {
        get => _storeInfoSummary;
        // The setter precomputes the progress bar classes and widths for the summary view.
        set => _initTimeSheetStoreInfoSummary(value);
    }

    /// <summary>
    /// Аналитика по сводке.
    /// </summary>
    private TimeSheetStoreInfo _storeInfoSummary { get; set; }
    
    /// <summary>
    /// Прогресс в процентах, выполнение ежедневного плана
    /// </summary>
    private string _periodRevenuePlanExecutionStyle { get; set; }
    
    /// <summary>
    /// Прогресс в процентах, выполнение ежемесячного плана
    /// </summary>
    private string _monthRevenuePlanExecutionStyle { get; set; }
    
    /// <summary>
    /// Прогресс в процентах, доля чека с ОСН
    /// </summary>
    private string _shareSalesRevenueOSNStyle { get; set; }
    
    /// <summary>
    /// Доля выручки от ВВ в выручке магазина
    /// </summary>
    private string _shareVVRevenueStyle { get; set; }
    
    /// <summary>
    /// Прирост выручки относительно аналогичного месяца прошлого года
    /// </summary>
    private string _revenueValueLFLMonthStyle { get; set; }
    
    /// <summary>
    /// Доля кредитных чеков в чеках магазина
    /// </summary>
    private string _salesShareOFLoansChecksStyle { get; set; }
    
    /// <summary>
    /// Прирост нового кредита
    /// </summary>
    private string _periodNewLoansPlanExecutionStyle { get; set; }
    
    /// <summary>
    /// Проценты, полученные с работы кассы
    /// </summary>
    private string _periodTreasuryPercentPlanExecutionStyle { get; set; }
    
    /// <summary>
    /// Прогресс в процентах, выполнение ежедневного плана
    /// </summary>
    private string _periodRevenuePlanExecutionClass { get; set; }
    
    /// <summary>
    /// Прогресс в процентах, выполнение ежемесячного плана
    /// </summary>
    private string _monthRevenuePlanExecutionClass { get; set; }
    
    /// <summary>
    /// Прогресс в процентах, доля чека с ОСН
    /// </summary>
    private string _shareSalesRevenueOSNClass { get; set; }

    /// <summary>
    /// Доля выручки от ВВ в выручке магазина
    /// </summary>
    private string _shareVVRevenueClass { get; set; }
    
    /// <summary>
    /// Прирост выручки относительно аналогичного месяца прошлого года
    /// </summary>
    private string _revenueValueLFLMonthClass { get; set; }
    
    /// <summary>
    /// Доля кредитных чеков в чеках магазина
    /// </summary>
    private string _salesShareOFLoansChecksClass { get; set; }

    /// <summary>
    /// Прирост нового кредита
    /// </summary>
    private string _periodNewLoansPlanExecutionClass { get; set; }
    
    /// <summary>
    /// Проценты, полученные с работы кассы
    /// </summary>
    private string _periodTreasuryPercentPlanExecutionClass { get; set; }
    
    /// <summary>
    /// Цвет для выполнения плана
    /// </summary>
    private string[] _periodRevenuePlanExecutionTextClass { get; set; }

    /// <summary>
    /// Цвет для доли чека с ОСН
    /// </summary>
    private string[] _shareSalesRevenueOSNTextClass { get; set; }
    
    /// <summary>
    /// Цвет для выполнения доли ВВ в выручке магазина
    /// </summary>
    private string[] _shareVVRevenueTextClass { get; set; }
    
    /// <summary>
    /// Цвет для прироста выручки относительно аналогичного месяца прошлого года
    /// </summary>
    private string[] _revenueValueLFLMonthTextClass { get; set; }
    
    /// <summary>
    /// Цвет для доли кредитных чеков в чеках магазина
    /// </summary>
    private string[] _salesShareOFLoansChecksTextClass { get; set; }
    
    /// <summary>
    /// Цвет для прироста нового кредита
    /// </summary>
    private string[] _periodNewLoansPlanExecutionTextClass { get; set; }
    
    /// <summary>
    /// Цвет для процентов, полученных с работы кассы
    /// </summary>
    private string[] _periodTreasuryPercentPlanExecutionTextClass { get; set; }
    
    /// <summary>
    /// Заголовок индикатора
    /// </summary>
    [Parameter]
    public string Header { get; set; }
    
    /// <summary>
    /// Скрывать абсолютные значения (оставлять только проценты).
    /// </summary>
    [Parameter]
    public bool HideAbsoluteValues { get; set; }

    /// <summary>
    /// Инициализация класса по списку данных.
    /// </summary>
    private void _initTimeSheetStoreInfoDetail(TimeSheetStoreInfo[] value)
    {
        // Blazor may call the parameter setter again with the same array on every parent render.
        // Skipping that case avoids recomputing the colours. A new array is always recomputed, but
        // changes made inside the same array instance are not.
        if (value == _storeInfoDetail)
            return;

        _storeInfoDetail = value;
        // When the value is null, the colour arrays from the previous value stay as they are. The
        // markup does not read them, because it checks StoreInfoDetail for null first.
        if (_storeInfoDetail == null)
            return;
        
        // The colour arrays are rebuilt at the length of the new array. The markup indexes them
        // with the same i it uses for StoreInfoDetail. They have to be assigned before the array
        // is rendered, otherwise the index would run past their end.
        _periodRevenuePlanExecutionTextClass = new string[_storeInfoDetail.Length];
        _shareVVRevenueTextClass = new string[_storeInfoDetail.Length];
        _salesShareOFLoansChecksTextClass = new string[_storeInfoDetail.Length];
        _shareSalesRevenueOSNTextClass = new string[_storeInfoDetail.Length];

        _revenueValueLFLMonthTextClass = new string[_storeInfoDetail.Length];
        _periodNewLoansPlanExecutionTextClass = new string[_storeInfoDetail.Length];
        _periodTreasuryPercentPlanExecutionTextClass = new string[_storeInfoDetail.Length];
        for (var i = 0; i < _storeInfoDetail.Length; i++)
        {
            _periodRevenuePlanExecutionTextClass[i] = StyleHelpers.GetProgressTextClass(_storeInfoDetail[i].PeriodRevenuePlanExecution, 1);
            // Share of plan is fact divided by plan. NullIfZero makes the division null when the
            // plan is zero, and ?? 0 then colours the row as 0 instead of throwing
            // DivideByZeroException. Example: 0.03 / 0.05 = 0.6.
            _shareVVRevenueTextClass[i] = StyleHelpers.GetProgressTextClass((_storeInfoDetail[i].ShareVVRevenue / _storeInfoDetail[i].ShareVVRevenuePlan.NullIfZero()) ?? 0, 1);
            _salesShareOFLoansChecksTextClass[i] = StyleHelpers.GetProgressTextClass((_storeInfoDetail[i].SalesShareOFLoansChecks / _storeInfoDetail[i].SalesShareOFLoansChecksPlan.NullIfZero()) ?? 0, 1);
            // Here the raw share is passed with a threshold of 0.01, not divided by 0.12 as in the
            // summary. The markup for this row shows "/ 100 %".
            _shareSalesRevenueOSNTextClass[i] = StyleHelpers.GetProgressTextClass(_storeInfoDetail[i].ShareSalesRevenueOSN, 0.01M);
            
            // LFL is a signed growth rate, so adding 1 turns it into a ratio to last year.
            // Example: -0.05 becomes 0.95, +0.10 becomes 1.10. Zero growth therefore lands exactly
            // on the threshold of 1.
            _revenueValueLFLMonthTextClass[i] = StyleHelpers.GetProgressTextClass(_storeInfoDetail[i].RevenueValueLFLMonth + 1, 1);
            _periodNewLoansPlanExecutionTextClass[i] = StyleHelpers.GetProgressTextClass(_storeInfoDetail[i].PeriodNewLoansPlanExecution, 1);
            _periodTreasuryPercentPlanExecutionTextClass[i] = StyleHelpers.GetProgressTextClass(_storeInfoDetail[i].PeriodTreasuryPercentPlanExecution, 1);
        }
    }

    /// <summary>
    /// Инициализация класса по сводке.
    /// </summary>
    private void _initTimeSheetStoreInfoSummary(TimeSheetStoreInfo value)
    {
        // Recomputation happens only when the instance is different. Changing the fields of the
        // same summary object in place leaves the bar colours and widths stale.
        if (ReferenceEquals(value, _storeInfoSummary))
            return;

        _storeInfoSummary = value;
        // With a null summary, the old classes and styles are left in place. The markup then falls
        // through to the detail list or renders an empty table.
        if (_storeInfoSummary == null)
            return;
        
        _periodRevenuePlanExecutionClass = StyleHelpers.GetProgressBackgroundClass(_storeInfoSummary.PeriodRevenuePlanExecution, 1);
        // The month values are computed but are not bound in the shown markup.
        _monthRevenuePlanExecutionClass = StyleHelpers.GetProgressBackgroundClass(_storeInfoSummary.MonthRevenuePlanExecution, 1);
        _shareVVRevenueClass = StyleHelpers.GetProgressBackgroundClass((_storeInfoSummary.ShareVVRevenue / _storeInfoSummary.ShareVVRevenuePlan.NullIfZero()) ?? 0, 1);
        _salesShareOFLoansChecksClass = StyleHelpers.GetProgressBackgroundClass((_storeInfoSummary.SalesShareOFLoansChecks / _storeInfoSummary.SalesShareOFLoansChecksPlan.NullIfZero()) ?? 0, 1);
        // The OSN share is measured against a fixed 12 % target, which matches the "/ 12 %" in the
        // markup. A share of 0.06 gives 0.5, which is half the bar. The 0.12 must change together
        // with the markup text.
        _shareSalesRevenueOSNClass = StyleHelpers.GetProgressBackgroundClass(_storeInfoSummary.ShareSalesRevenueOSN / 0.12M, 1);
        _revenueValueLFLMonthClass = StyleHelpers.GetProgressBackgroundClass(_storeInfoSummary.RevenueValueLFLMonth + 1, 1);
        _periodNewLoansPlanExecutionClass = StyleHelpers.GetProgressBackgroundClass(_storeInfoSummary.PeriodNewLoansPlanExecution, 1);
        _periodTreasuryPercentPlanExecutionClass = StyleHelpers.GetProgressBackgroundClass(_storeInfoSummary.PeriodTreasuryPercentPlanExecution, 1);
        
        // Bar widths come from the same ratios as the colours. The colour (lines 435–442) and the
        // width (lines 444–451) of each metric must be changed together.
        _periodRevenuePlanExecutionStyle = StyleHelpers.GetProgressBarWidth(_storeInfoSummary.PeriodRevenuePlanExecution);
        _monthRevenuePlanExecutionStyle = StyleHelpers.GetProgressBarWidth(_storeInfoSummary.MonthRevenuePlanExecution);
        _shareSalesRevenueOSNStyle = StyleHelpers.GetProgressBarWidth(_storeInfoSummary.ShareSalesRevenueOSN / 0.12M);
        _shareVVRevenueStyle = StyleHelpers.GetProgressBarWidth((_storeInfoSummary.ShareVVRevenue / _storeInfoSummary.ShareVVRevenuePlan.NullIfZero()) ?? 0);
        _revenueValueLFLMonthStyle = StyleHelpers.GetProgressBarWidth(_storeInfoSummary.RevenueValueLFLMonth + 1);
        _salesShareOFLoansChecksStyle = StyleHelpers.GetProgressBarWidth((_storeInfoSummary.SalesShareOFLoansChecks / _storeInfoSummary.SalesShareOFLoansChecksPlan.NullIfZero()) ?? 0);
        _periodNewLoansPlanExecutionStyle = StyleHelpers.GetProgressBarWidth(_storeInfoSummary.PeriodNewLoansPlanExecution);
        _periodTreasuryPercentPlanExecutionStyle = StyleHelpers.GetProgressBarWidth(_storeInfoSummary.PeriodTreasuryPercentPlanExecution);
    }
}
