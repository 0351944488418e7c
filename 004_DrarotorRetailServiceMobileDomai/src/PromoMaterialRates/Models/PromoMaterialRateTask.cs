using System;
using System.Collections.Generic;

using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// The client-side task model. Unlike PromoMaterialRateTaskResponse it also carries StatusText
    /// and a cached last photo.
    /// </summary>
    public class PromoMaterialRateTask : BaseResponse
    {
        /// <summary>
        /// Task id used by the save, send and rotate commands as TaskId.
        /// </summary>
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
        /// Описание статуса 
        /// </summary>
        public string StatusText { get; set; }

        /// <summary>
        /// Информация о загруженных фото
        /// </summary>
        public IReadOnlyList<PromoMaterialRatePhotoAnswer> PhotoAnswers { get; set; }
        
        /// <summary>
        /// Дата создания задания
        /// </summary>
        public DateTime CreateDt { get; set; }

        /// <summary>
        /// Кэш последнего фото существующего задания
        /// </summary>
        public string PhotoFileString { get; set; }

        /// <summary>
        /// Строковое представление IsApproved
        /// </summary>
        public string IsApprovedFormat { get; set; }
    }
}
