/*
 * Concrete page type of ShopProduct items, built on PaginatedList and adding no members.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    public class ShopProducts : PaginatedList<ShopProduct>
    {
    }
}
