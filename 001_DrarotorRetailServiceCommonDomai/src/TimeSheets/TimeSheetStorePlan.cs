namespace Drarotor.RetailService.Common.Domain.TimeSheets
{
    using System;

    /// <summary>
    /// Holds the store's plan figures for a date, with the same IsActual meaning as
    /// TimeSheetStoreInfo.
    /// </summary>
    public class TimeSheetStorePlan
    {
        public DateTime? Date { get; set; }

        // ПЛАН ТО В МЕСЯЦЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal MonthRevenuePlan { get; set; }

        // ДОЛЯ ВЫРУЧКИ ВВ РАСЧЕТ В ПЕРИОДЕ от ПЛАН / ПРОГНОЗ
        public decimal ShareVVRevenuePlan { get; set; }

        // ДОЛЯ ЧЕКОВ С КРЕДИТОМ В ПЕРИОДЕ от ПЛАН / ПРОГНОЗ
        public decimal SalesShareOFLoansChecksPlan { get; set; }

        // ОСТАТОК ПЛАНА «ОТКРЫТИЕ КОВ» В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal RevenueRemainderOfPlan { get; set; }

        // ВЫПОЛНЕНИЕ ПЛАНА ТО В ПЕРИОДЕ, РАБОЧИХ ДНЕЙ НАЧИСЛЕНО
        public decimal PeriodRevenuePlanExecution { get; set; }

        // Данные актуальны на:
        public bool IsActual { get; set; }
    }
}
