using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Ответ по загрузке файл на модерацию
    /// </summary>
    public class PartnerFileDefectResponse : CommandResponse<IEnumerable<PartnerDocumentFile>>
    {
        /// <summary>
        /// Код партнера
        /// </summary>
        public string PartnerCode { get; set; }
        
        /// <summary>
        /// Полный код партнера
        /// </summary>
        public string PartnerFullCode { get; set; }

        /// <summary>
        /// ФИО
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Код бизнес-единицы
        /// </summary>
        public string BusinessCode { get; set; }
        
        /// <summary>
        /// Телефон
        /// </summary>
        public string Phone { get; set; }
    }
}
