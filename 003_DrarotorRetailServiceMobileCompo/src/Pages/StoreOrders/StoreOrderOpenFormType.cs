/*
 * Store order forms that can be opened, numbered from zero in the listed order.
 */
namespace Drarotor.RetailService.Mobile.Components.Pages.StoreOrders
{
    public enum StoreOrderOpenFormType
    {
        Status = 0,
        Curier = 1,
        OrderProcessed = 2,
    }
}
