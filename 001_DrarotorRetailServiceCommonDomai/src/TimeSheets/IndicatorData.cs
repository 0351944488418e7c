namespace Drarotor.RetailService.Common.Domain.TimeSheets
{
    using System;

    /// <summary>
    /// One row of sales, credit, redemption, pawn and return figures per employee and store. Counts
    /// are ints and amounts are decimals, and InsertDt cannot be null.
    /// </summary>
    public class IndicatorData
    {
        public int EmployeeId { get; set; }

        public int StoreId { get; set; }

        /// <summary>
        /// Nullable, unlike InsertDt, so a row may have no indicator date.
        /// </summary>
        public DateTime? Date { get; set; }

        public decimal StorePosReturns { get; set; }

        public int NumberOfStoreRevenue { get; set; }

        public decimal AmountOfStoreRevenue { get; set; }

        public int NumberOfStoreCredits { get; set; }

        public decimal AmountOfStoreCredits { get; set; }

        public decimal AmountsOfStoreRedemptionsVV { get; set; }

        public int NumberOfStoreRedemptionsVV { get; set; }

        public decimal MaxSummaAfterDiscount { get; set; }

        public decimal AmountOfPawnshopLoansGranted { get; set; }

        public decimal AmountOfPawnPercent { get; set; }

        public decimal AmountOfPawnOnlinePercent { get; set; }

        public DateTime InsertDt { get; set; }
    }
}
