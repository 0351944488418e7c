using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// Подсказка к размещению рекламного материала
    /// </summary>
    public class PromoMaterialRateHint : BaseResponse
    {
        public string Name { get; set; }

        /// <summary>
        /// Описание в HTML
        /// </summary>
        public string Description { get; set; }

        public List<PromoMaterialRateHintImage> Files { get; set; }
    }
}
