/*
 * Shows today's store revenue plan. Setting StorePlanToday derives a progress CSS class, a
 * bar-width style and a formatted remainder in one step, so rendering reads strings that are
 * already computed.
 */
using Microsoft.AspNetCore.Components;
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Common.Domain.TimeSheets;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public partial class TimeSheetStoreIndicatorToday
{
	[Parameter]
	public TimeSheetStorePlan StorePlanToday
	{
		get => _storePlanToday;
		set => _initTimeSheetStoreInfoSummary(value);
	}

	private TimeSheetStorePlan _storePlanToday { get; set; }

	/// <summary>
	/// Recomputes only when a different plan reference arrives. The remainder is shown without its
	/// sign, so -1500 and 1500 display the same.
	/// </summary>
	private void _initTimeSheetStoreInfoSummary(TimeSheetStorePlan value)
	{
		if (value != _storePlanToday)
		{
			_storePlanToday = value;
			_revenuePlanExecutionClass = StyleHelpers.GetProgressBackgroundClass(_storePlanToday.PeriodRevenuePlanExecution);
			_revenuePlanExecutionStyle = StyleHelpers.GetProgressBarWidth(_storePlanToday.PeriodRevenuePlanExecution);
			_revenueRemainderOfPlan = Math.Abs(_storePlanToday.RevenueRemainderOfPlan).ToMoney();
		}
	}

	string _revenuePlanExecutionStyle { get; set; }

	string _revenuePlanExecutionClass { get; set; }

	string _revenueRemainderOfPlan { get; set; }
}
