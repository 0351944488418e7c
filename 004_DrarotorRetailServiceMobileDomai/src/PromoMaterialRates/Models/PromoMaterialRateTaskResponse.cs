using System;
using System.Collections.Generic;

using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// Trimmed form of PromoMaterialRateTask without StatusText or the cached photo string.
    /// </summary>
    public class PromoMaterialRateTaskResponse : BaseResponse
    {
        public int Id { get; set; }
        
        /// <summary>
        /// Одобрено ли задание к в соответствии с фото
        /// </summary>
        public bool? IsApproved { get; set; }
        
        /// <summary>
        /// Статус
        /// </summary>
        public PromoMaterialRateTaskStatus Status { get; set; }

        /// <summary>
        /// Информация о загруженных фото
        /// </summary>
        public IReadOnlyList<PromoMaterialRatePhotoAnswerResponse> PhotoAnswers { get; set; }
        
        /// <summary>
        /// Дата создания задания
        /// </summary>
        public DateTime CreateDt { get; set; }

        /// <summary>
        /// Строковое представление IsApproved
        /// </summary>
        public string IsApprovedFormat { get; set; }
    }
}
