/*
 * Material record for provider weight assignment that holds the photo as raw bytes, where
 * ProviderWeightAssignMaterialDto holds the same fields with the photo as a base64 string.
 */
namespace Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign
{
    public class ProviderWeightAssignMaterialJson : BaseResponse
    {
        public string SapCode { get; set; }
        
        public int? MaterialId { get; set; }
        
        public byte[] PhotoBytes { get; set; }
        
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
        /// Nullable, so a material with no earlier input stays distinct from a weight of zero.
        /// </summary>
        public decimal? LastInputWeight { get; set; }
    }
}
