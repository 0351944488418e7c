using System.Collections.Generic;

using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// Same shape as PromoMaterialRatePhotoAnswer but without StatusText, and tickets are a
    /// read-only list instead of an array.
    /// </summary>
    public class PromoMaterialRatePhotoAnswerResponse
    {
        /// <summary>
        /// Id заполненного фото
        /// </summary>
        public int? PhotoId { get; set; }
        
        /// <summary>
        /// Id загруженного фото
        /// </summary>
        public int? FileId { get; set; }
        
        /// <summary>
        /// Id промоматериала
        /// </summary>
        public int PromoMaterialId { get; set; }
        
        /// <summary>
        /// Номер промоматериала
        /// </summary>
        public string PromoMaterialNumber { get; set; }
        
        /// <summary>
        /// Название промоматериала
        /// </summary>
        public string PromoMaterialName { get; set; }

        /// <summary>
        /// Подсказка словия соответствия размещения промоматериала в виде картинок
        /// </summary>
        public int? PromoMaterialHintId { get; set; }
        
        /// <summary>
        /// Комментарий к фотографии
        /// </summary>
        public string Comment { get; set; }
        
        /// <summary>
        /// Статус
        /// </summary>
        public PromoMaterialRatePhotoStatus Status { get; set; }

        /// <summary>
        /// JIRA билеты
        /// </summary>
        public IReadOnlyList<PromoMaterialRatePhotoJiraTicket> PromoMaterialRatePhotoJiraTickets { get; set; }
    }
}
