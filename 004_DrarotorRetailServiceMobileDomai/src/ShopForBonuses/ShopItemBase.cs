namespace Drarotor.RetailService.Mobile.Domain.ShopForBonuses
{
    /// <summary>
    /// Shared fields of bonus shop categories and products; the photo is a string, not bytes.
    /// </summary>
    public abstract class ShopItemBase
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Фото
        /// </summary>
        public string PhotoFileString { get; set; }
    }
}
