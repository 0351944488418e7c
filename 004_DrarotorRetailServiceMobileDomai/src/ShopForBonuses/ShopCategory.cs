/*
 * Category entry that adds an IsLast flag to the shared Id, Name and photo fields.
 */
namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    public class ShopCategory : ShopItemBase
    {
        public bool IsLast { get; set; }
    }
}
