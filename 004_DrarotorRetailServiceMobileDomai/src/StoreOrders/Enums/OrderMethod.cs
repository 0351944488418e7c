/*
 * VirtualShowcase is 0 and therefore the default order method.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Enums
{
    public enum OrderMethod
    {
        VirtualShowcase = 0,
        OnlineStore = 1,
        Sber = 2
    }
}
