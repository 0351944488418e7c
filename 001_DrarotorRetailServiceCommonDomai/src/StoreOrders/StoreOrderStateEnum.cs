using System.ComponentModel;

namespace Drarotor.RetailService.Common.Domain.StoreOrders
{
    /// <summary>
    /// Numbers are explicit from 0 to 23 and the Description text is the display label.
    /// NotProcessed is zero, so an unset order state reads as not processed. AwaitingDispatch and
    /// AwaitingSend are separate values despite similar labels.
    /// </summary>
    public enum StoreOrderStateEnum
    {
        [Description("Не обработана")]
        NotProcessed = 0,
        [Description("Подтверждена")]
        Confirmed = 1,
        [Description("Ожидает отправки")]
        AwaitingDispatch = 2,
        [Description("Ждет отправки")]
        AwaitingSend = 3,
        [Description("Ожидает предоплаты")]
        AwaitingPrepayment = 4,
        [Description("Отправлен")]
        Sent = 5,
        [Description("Доставлен")]
        Delivered = 6,
        [Description("Отменен")]
        Cancel = 7,
        [Description("Отказ")]
        Refusal = 8,
        [Description("Завершен")]
        Completed = 9,
        [Description("Ошибка")]
        Error = 10,
        [Description("Ожидает решения банка")]
        AwaitingBankDecision = 11,
        /// <summary>
        /// Ожидает оплаты на сайте 
        /// </summary>
        [Description("Ожидает оплаты на сайте")]
        AwaitingPaymentOnSite = 12,
        [Description("Новый")]
        New = 13,
        [Description("Собран")]
        ZasymledComplete = 14,
        [Description("Создан")]
        Created = 15,
        [Description("В обработке")]
        Processing = 16,
        [Description("Отменен вручную")]
        CanceledManually = 17,
        [Description("Отменен по таймауту")]
        CanceledByTimeout = 18,
        [Description("Ожидает клиента")]
        AwaitClient = 19,
        [Description("Передан в доставку")]
        InDisposal = 20,
        [Description("Ожидает заказа")]
        PendingOrder = 21,
        [Description("Ожидает продолжения")]
        PendingContinuation = 22,
        [Description("Ошибка создания отправления")]
        CreatePackageError = 23
    }
}
