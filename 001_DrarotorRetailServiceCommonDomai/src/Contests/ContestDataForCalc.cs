/*
 * A plain mutable record of retail figures: counts, amounts, revenues and plan-versus-fact
 * differences. It has no logic and no constructor, so every value is set by the caller. Nothing
 * here checks ranges or keeps derived figures in step with their sources.
 */
using System;

namespace Drarotor.RetailService.Common.Domain.Contests;

public class ContestDataForCalc
{
    /// <summary>
    /// Date is nullable, unlike InsertDt and UpdateDt, so a record can have no date at all; every
    /// numeric property starts at zero.
    /// </summary>
    public DateTime? Date { get; set; }
    public int RetailSalesCount { get; set; }
    public decimal RetailSalesAmount { get; set; }
    public int RetailVVRedemptionsCount { get; set; }
    public decimal RetailVVRedemptionsAmount { get; set; }
    public int RetailCreditCount { get; set; }
    public decimal RetailCreditAmount { get; set; }
    public decimal RetailReturnAmount { get; set; }
    public decimal MaxSum { get; set; }
    public decimal SalesRevenue { get; set; }
    public decimal ShareVVRevenue { get; set; }
    public decimal SalesShareOFLoansChecks { get; set; }
    public decimal SalesRevenueRub { get; set; }
    public decimal VVRevenue { get; set; }
    public decimal SummCreditPurchase { get; set; }
    public decimal SalesRevenueDifferencePlanFact { get; set; }
    public decimal VVRevenueDifferencePlanFact { get; set; }
    public decimal SummCreditPurchaseDifferencePlanFact { get; set; }
    public DateTime InsertDt { get; set; }
    public DateTime UpdateDt { get; set; }
}
