using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums;

namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models
{
    /// <summary>
    /// One promo material slot within a task. PhotoId and FileId stay null until a photo has been
    /// filled in or uploaded.
    /// </summary>
    public class PromoMaterialRatePhotoAnswer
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
        /// Описание статуса
        /// </summary>
        public string StatusText { get; set; }

        /// <summary>
        /// JIRA билеты
        /// </summary>
        public PromoMaterialRatePhotoJiraTicket[] JiraTickets { get; set; }
    }
}
