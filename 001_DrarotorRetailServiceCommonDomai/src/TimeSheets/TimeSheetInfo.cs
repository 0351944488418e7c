namespace Drarotor.RetailService.Common.Domain.TimeSheets
{
    using System;

    /// <summary>
    /// Daily retail and pawn totals, with counts as ints and amounts as decimals.
    /// </summary>
    public class TimeSheetInfo
    {
        /// <summary>
        /// Nullable, so a summary row can have no date.
        /// </summary>
        public DateTime? Date { get; set; }

        public int RetailSalesCount { get; set; }

        public decimal RetailSalesAmount { get; set; }

        public int RetailVVRedemptionsCount { get; set; }

        public decimal RetailVVRedemptionsAmount { get; set; }

        public int RetailCreditCount { get; set; }

        public decimal RetailCreditAmount { get; set; }

        public decimal RetailReturnAmount { get; set; }

        public decimal PawnAmount { get; set; }

        public decimal PawnPercentAmount { get; set; }

        public decimal PawnPercentOnlineAmount { get; set; }

        /// <summary>
        /// Only the three share values are nullable, so a missing share stays distinguishable from
        /// zero.
        /// </summary>
        public decimal? ShareRetailSalesAmount { get; set; }

        public decimal? ShareRetailVVRedemptionsAmount { get; set; }

        public decimal? ShareRetailCreditAmount { get; set; }
    }
}
