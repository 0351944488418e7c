/*
 * Contest details for the app: dates, state, progress values and victory conditions.
 * ContestUnitType is not stored; each read looks it up in Constants.ContestTypeUnitTypes using the
 * current ContestType.
 */
using System;
using System.Collections.Generic;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Contests;

namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public class ContestInfo : BaseResponse
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public DateTime StartDt { get; set; }
        public DateTime EndDt { get; set; }
        public ContestType ContestType { get; set; }
        /// <summary>
        /// The value follows ContestType, so changing ContestType changes what this returns on the
        /// next read.
        /// </summary>
        public ContestUnitType ContestUnitType => Constants.ContestTypeUnitTypes[ContestType];
        public ContestStateType StateType { get; set; }
        public ContestWinnerSelectionType WinnerSelectionType { get; set; }
        public decimal TotalValue { get; set; }
        public decimal DifferenceValue { get; set; }
        public decimal TodayValue { get; set; }
        public decimal TargetValue { get; set; }
        public decimal SalesRevenue { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public List<ContestVictoryCondition> Conditions { get; set; }
        public ContestSpreadType SpreadSpreadType { get; set; }
        /// <summary>
        /// DateTime.Today is midnight of the local date, so an unset LastSyncDt reads as the start
        /// of the day the object was built.
        /// </summary>
        public DateTime LastSyncDt { get; set; } = DateTime.Today;
        /// <summary>
        /// The rating is shown by default. A caller must set this to false to hide it.
        /// </summary>
        public bool IsShowRating { get; set; } = true;
    }
}
