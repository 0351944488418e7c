using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Информация о загружаемом файле для партнера
    /// </summary>
    public class PartnerUploadFile : FileUploadModel
    {
        /// <summary>
        /// Тип документа
        /// </summary>
        public LombardPartnerDocumentType DocumentType { get; set; }
    }
}
