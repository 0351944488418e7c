namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums
{
    /// <summary>
    /// Статус позиции заказа; подписи приходят с сервера (StoreOrderConstantsDto.StatusOrderTypes)
    /// </summary>
    public enum StatusOrderEnum
    {
        Unloaded,
        Confirmed,
        Moved,
        Available,
        NotAvailable,
        NotEnough,
        Found,
        OpenOrder,
        Success,
        Reject,
        Exception
    }
}
