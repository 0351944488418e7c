using System.ComponentModel;

namespace Drarotor.RetailService.Common.Domain.StoreOrders
{
    /// <summary>
    /// Тип операций доставки розничных заявок
    /// </summary>
    public enum StoreOrderLogOperationType
    {
        /// <summary>
        /// При выполнении получения списка
        /// </summary>
        [Description("При выполнении получения списка")]
        OpetListOrders = 0,
        /// <summary>
        /// При открытии заявки
        /// </summary>
        [Description("При открытии заявки")]
        OpenOrder = 1,
        /// <summary>
        /// При обновлении заявки
        /// </summary>
        [Description("При обновлении заявки")]
        UpdateOrder = 2,
        /// <summary>
        /// Проверка УИН
        /// </summary>
        [Description("Проверка УИН")]
        CheckUin = 3,
        /// <summary>
        /// Отправка накладной СДЭК
        /// </summary>
        [Description("Отправка накладной СДЭК")]
        SendPacket = 4,
        /// <summary>
        /// Отправка УИН
        /// </summary>
        [Description("Отправка УИН")]
        SendUin = 5,
        /// <summary>
        /// Выбор курьера
        /// </summary>
        [Description("Выбор курьера")]
        SetCourier = 6,
        /// <summary>
        /// Оправка уведомления
        /// </summary>
        [Description("Оправка уведомления")]
        SendNotification = 7,
        /// <summary>
        /// Обработка заказов ОЗОН (обновление не обработанных заказов)
        /// </summary>
        [Description("Обработка заказов ОЗОН (обновление не обработанных заказов)")]
        OzonUpdateNotProcessedOrder = 8
    }
}
