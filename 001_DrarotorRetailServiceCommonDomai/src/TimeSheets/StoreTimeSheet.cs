namespace Drarotor.RetailService.Common.Domain.TimeSheets
{
    using System;

    /// <summary>
    /// A per-employee timesheet row for a store. It combines identity and role fields, shift times
    /// and hours with revenue, credit, return and pawn amounts and operation counts.
    /// </summary>
    public class StoreTimeSheet
    {
        /// <summary>
        /// A string here, whereas IndicatorData and the employee classes hold EmployeeId as an int,
        /// so joins need a conversion.
        /// </summary>
        public string EmployeeId { get; set; }

        public string EmployeeCode { get; set; }

        public string AbsenceDescription { get; set; }

        public string EmployeeName { get; set; }

        public string WorkTimeKindId { get; set; }

        public string JobRoleId { get; set; }

        public string JobRoleName { get; set; }

        /// <summary>
        /// Both shift ends are nullable, so a row can have no shift times at all.
        /// </summary>
        public TimeSpan? ShiftBegin { get; set; }

        public TimeSpan? ShiftEnd { get; set; }

        public bool IsFired { get; set; }

        /// <summary>
        /// An int, so only whole hours are stored.
        /// </summary>
        public int Hours { get; set; }

        public string CorrectInfo { get; set; }

        public decimal AmountOfStoreRevenue { get; set; }

        public int NumberOfStoreRevenue { get; set; }

        public int NumberOfStoreCredits { get; set; }

        public decimal AmountOfStoreCredits { get; set; }

        public decimal StorePosReturns { get; set; }

        public decimal AmountOfPawnshopLoansGranted { get; set; }

        public decimal AmountOfPawnshopLoansReturns { get; set; }

        public decimal AmountOfPawnPercent { get; set; }

        public decimal AmountOfPawnOnlinePercent { get; set; }

        public string Position { get; set; }

        public bool IsNew { get; set; }

        /// <summary>
        /// These operation counts sit alongside SapPercentCount, which is documented below.
        /// </summary>
        public int SapLoanCount { get; set; }

        public int SapOnlineCount { get; set; }

        public int SapRepaymentCount { get; set; }

        public int SapReassignmentCount { get; set; }

        public int JiraDeviceAssessment { get; set; }

        public string CodeCommonObjectSAP { get; set; }

        /// <summary>
        /// Количество операций типа "Процент"
        /// </summary>
        public int SapPercentCount { get; set; }
    }
}
