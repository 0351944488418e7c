/*
 * A single payment kind, Sbp, with value 1. It is separate from the StoreOrders PaymentType enum.
 */
namespace Drarotor.RetailService.Mobile.Domain.Payment
{
    public enum PaymentType
    {
        Sbp = 1,
    }
}
