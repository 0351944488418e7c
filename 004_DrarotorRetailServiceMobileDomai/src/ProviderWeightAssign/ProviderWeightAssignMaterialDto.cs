namespace Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign
{
    /// <summary>
    /// The photo travels as a base64 string, unlike the byte-array form in
    /// ProviderWeightAssignMaterialJson.
    /// </summary>
    public class ProviderWeightAssignMaterialDto : BaseResponse
    {
        public string SapCode { get; set; }
        
        public int? MaterialId { get; set; }
        
        /// <summary>
        /// В фото в base64 
        /// </summary>
        public string PhotoBytesString { get; set; }
        
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Полное наименование
        /// </summary>
        public string FullCode { get; set; }
        
        /// <summary>
        /// Штрих-код
        /// </summary>
        public string BarCode { get; set; }
        
        public string Uin { get; set; }
        
        /// <summary>
        /// Null when no weight has been entered for this item yet.
        /// </summary>
        public decimal? LastInputWeight { get; set; }
    }
}
