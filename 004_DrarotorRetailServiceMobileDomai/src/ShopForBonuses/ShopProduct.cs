namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    /// <summary>
    /// Product bought with bonus points; Price is a whole number of points.
    /// </summary>
    public class ShopProduct : ShopItemBase
    {
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Цена в баллах
        /// </summary>
        public int Price { get; set; }
    }
}
