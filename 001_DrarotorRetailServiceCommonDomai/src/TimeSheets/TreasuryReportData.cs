namespace Drarotor.RetailService.Common.Domain.TimeSheets
{
    using System;

    /// <summary>
    /// Holds report rows keyed by store or by store group; StoreId is nullable so that a row can
    /// describe a group alone.
    /// </summary>
    public class TreasuryReportData
    {
        public int? StoreId { get; set; }

        public string StoreGroup { get; set; }

        public DateTime? Date { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА ТО В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodRevenuePlanExecution { get; set; }

        // ДОЛЯ ВЫРУЧКИ ОСН. В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal ShareSalesRevenueOSN { get; set; }

        // ДОЛЯ ВЫРУЧКИ ВВ В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal ShareVVRevenue { get; set; }

        // ЗНАЧЕНИЕ LFL выручки месяц тек. год / LFL выручка месяц пред.год
        public decimal RevenueValueLFLMonth { get; set; }

        // ДОЛЯ ЧЕКОВ С КРЕДИТОМ В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal SalesShareOFLoansChecks { get; set; }

        // ЗНАЧЕНИЕ ДАННОГО ПОКАЗАТЕЛЯ СРЕДНИЙ ЧЕК
        public decimal AverageCheck { get; set; }

        // ДОЛЯ ВЫРУЧКИ ВВ РАСЧЕТ В ПЕРИОДЕ от ПЛАН / ПРОГНОЗ
        public decimal ShareVVRevenuePlan { get; set; }

        // ДОЛЯ ЧЕКОВ С КРЕДИТОМ В ПЕРИОДЕ от ПЛАН / ПРОГНОЗ
        public decimal SalesShareOFLoansChecksPlan { get; set; }

        // ПЛАН ТО В МЕСЯЦЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodRevenuePlan { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА ТО В МЕСЯЦЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal MonthRevenuePlanExecution { get; set; }

        // ВЫРУЧКА ОСН
        public decimal SalesRevenue { get; set; }

        // ВЫРУЧКА ВВ В СЕБЕСТОИМОСТИ
        public decimal VVRevenue { get; set; }

        // СУММ ПОКУПКИ В КРЕДИТ
        public decimal SummCreditPurchase { get; set; }

        // РАЗНИЦА С ПЛАНОМ В СЕБЕСТОИМОСТИ ВЫРУЧКА ОСН
        public decimal SalesRevenueDifferencePlanFact { get; set; }

        // РАЗНИЦА С ПЛАНОМ В СЕБЕСТОИМОСТИ ВЫРУЧКА ВВ
        public decimal VVRevenueDifferencePlanFact { get; set; }

        // РАЗНИЦА С ПЛАНОМ В СЕБЕСТОИМОСТИ СУММ ПОКУПКИ В КРЕДИТ
        public decimal SummCreditPurchaseDifferencePlanFact { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА «ОТКРЫТИЕ КОВ» В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodNewLoansPlanExecution { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА «ОТОБРАНО ТРЕЗОРНЫХ %» В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodTreasuryPercentPlanExecution { get; set; }

        /// <summary>
        /// InsertDt and UpdateDt record when the row was written, while Date is the business date.
        /// </summary>
        public DateTime InsertDt { get; set; }

        public DateTime UpdateDt { get; set; }

        public bool IsActual { get; set; }
    }
}
