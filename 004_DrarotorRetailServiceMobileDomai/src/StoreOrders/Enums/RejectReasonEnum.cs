namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums
{
    /// <summary>
    /// Причина отказа по заказу; подписи приходят с сервера (StoreOrderConstantsDto.RejectReasonTypes)
    /// </summary>
    public enum RejectReasonEnum
    {
    }
}
