/*
 * Concrete page type of ShopCategory items, built on PaginatedList and adding no members.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    public class ShopCategories : PaginatedList<ShopCategory>
    {
    }
}
