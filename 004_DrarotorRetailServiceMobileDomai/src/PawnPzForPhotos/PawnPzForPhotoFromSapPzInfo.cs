namespace Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos
{
    /// <summary>
    /// Предмет залога из SAP
    /// </summary>
    public class PawnPzForPhotoFromSapPzInfo
    {
        public string PzCode { get; set; }

        /// <summary>
        /// Null while the item has no stored photo.
        /// </summary>
        public int? FileId { get; set; }

        /// <summary>
        /// Фото в base64
        /// </summary>
        public string PhotoFileString { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Общий вес, гр.
        /// </summary>
        public decimal TotalWeight { get; set; }

        public string Description { get; set; }
    }
}
