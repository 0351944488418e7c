namespace Drarotor.RetailService.Common.Domain.TimeSheets
{
    using System;

    /// <summary>
    /// Holds a store's plan-execution and share indicators for a date.
    /// </summary>
    public class TimeSheetStoreInfo
    {
        public DateTime? Date { get; set; }

        // Данные актуальны на:
        public bool IsActual { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА ТО В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodRevenuePlanExecution { get; set; }

        // ДОЛЯ ВЫРУЧКИ ОСН. В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal ShareSalesRevenueOSN { get; set; }

        // ДОЛЯ ВЫРУЧКИ ВВ В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal ShareVVRevenue { get; set; }

        // ДОЛЯ ВЫРУЧКИ ВВ РАСЧЕТ В ПЕРИОДЕ от ПЛАН / ПРОГНОЗ
        public decimal ShareVVRevenuePlan { get; set; }

        // ЗНАЧЕНИЕ LfL выручки месяц тек. год / LFL выручка месяц пред.год
        public decimal RevenueValueLFLMonth { get; set; }

        // ДОЛЯ ЧЕКОВ С КРЕДИТОМ В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal SalesShareOFLoansChecks { get; set; }

        // ДОЛЯ ЧЕКОВ С КРЕДИТОМ В ПЕРИОДЕ от ПЛАН / ПРОГНОЗ
        public decimal SalesShareOFLoansChecksPlan { get; set; }

        // ЗНАЧЕНИЕ ДАННОГО ПОКАЗАТЕЛЯ СРЕДНИЙ ЧЕК
        public decimal AverageCheck { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА ТО В МЕСЯЦЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal MonthRevenuePlanExecution { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА «ОТКРЫТИЕ КОВ» В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodNewLoansPlanExecution { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА «ОТОБРАНО ТРЕЗОРНЫХ %» В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodTreasuryPercentPlanExecution { get; set; }
    }
}
