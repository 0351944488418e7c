/*
 * Cash is 0, so an unset payment type reads as Cash.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums
{
    public enum PaymentType
    {
        Cash = 0,
        BankCard = 1,
        Credit = 2,
        Paid = 3
    }
}
