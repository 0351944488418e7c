namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom
{

    /// <summary>
    ///     Перечень открываемых разделов в чеке РТО
    /// </summary>
    public enum RtomOpenFormType
    {
        /// <summary>
        ///     Поиск клиента
        /// </summary>
        ClientSearch = 1,

        /// <summary>
        ///     Ручной ввод запроса для поиска
        /// </summary>
        TextSearch = 2,

        /// <summary>
        ///     Наличия изделия в магазине
        /// </summary>
        ProductFromOtherStore = 3,

        /// <summary>
        ///     История клиента
        /// </summary>
        History = 4,

        /// <summary>
        ///     Наличие изделия по магазину "На маркете"
        /// </summary>
        OtherStoresForProduct = 5,

        /// <summary>
        ///     Редактирование клиента/ создание посетителя (по QR-коду)
        /// </summary>
        EditClient = 6,

        /// <summary>
        ///     Создание клиента
        /// </summary>
        CreateClient = 7,

        /// <summary>
        ///     Запрос email на создание РТО
        /// </summary>
        RequestClientEmail = 8
    }

    /// <summary>
    ///     Перечень служебных форм - не из чека
    /// </summary>
    public enum RtomPopupFormType
    {
        /// <summary>
        ///     Заказ оформлен, предложены варианты дальнейшего перехода
        /// </summary>
        OrderReserved = 1,

        /// <summary>
        ///     сообщение об успешном завершении оплаты через СБП
        /// </summary>
        SbpPaySuccess = 2,

        /// <summary>
        ///     Запрос подверждения возврата
        /// </summary>
        ConfirmGoBack = 3
    }

    /// <summary>
    ///     Перечень доступных вкладок для отображения
    /// </summary>
    public enum RtomTabType
    {
        /// <summary>
        ///     Вкладка клиента
        /// </summary>
        Client = 0,

        /// <summary>
        ///     Вкладка наличия
        /// </summary>
        Product = 1,

        /// <summary>
        ///     Вкладка корзины
        /// </summary>
        Basket = 2
    }
}
