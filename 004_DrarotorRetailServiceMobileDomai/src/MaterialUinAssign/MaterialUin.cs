namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    /// <summary>
    /// Weight is null when no weight is recorded for the material.
    /// </summary>
    public class MaterialUin : BaseResponse
    {
        /// <summary>
        /// Код 1с
        /// </summary>
        public string SapCode { get; set; }
        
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

        /// <summary>
        /// Вес материала
        /// </summary>
        public decimal? Weight { get; set; }

        /// <summary>
        /// Фотография материала
        /// </summary>
        public string PhotoBytesString { get; set; }
    }
}
