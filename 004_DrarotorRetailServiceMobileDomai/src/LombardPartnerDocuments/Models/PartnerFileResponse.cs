using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Полный перечень загруженных файлов партнера
    /// </summary>
    public class PartnerFileResponse : CommandResponse<Dictionary<LombardPartnerDocumentType, List<PartnerDocumentFile>>>
    {
        /// <summary>
        /// Полный код партнера
        /// </summary>
        public string PartnerFullCode { get; set; }
        
        /// <summary>
        /// Код партнера
        /// </summary>
        public string PartnerCode { get; set; }

        /// <summary>
        /// Полное имя партнера
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Код бизнес-единицы
        /// </summary>
        public string BusinessCode { get; set; }

        /// <summary>
        /// Наименование бизнес-единицы
        /// </summary>
        public string BusinessName { get; set; }
        
        /// <summary>
        /// Телефон
        /// </summary>
        public string Phone { get; set; }
    }
}
