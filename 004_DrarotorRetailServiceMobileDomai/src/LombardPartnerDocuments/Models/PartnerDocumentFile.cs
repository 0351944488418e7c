namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Информация по файлу документа партнера 
    /// </summary>
    public class PartnerDocumentFile
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор файла из таблицы files
        /// </summary>
        public int? FileId { get; set; }

        /// <summary>
        /// Тип документа
        /// </summary>
        public LombardPartnerDocumentType DocumentType { get; set; }

        /// <summary>
        /// Сатус наличия картинки
        /// </summary>
        public bool HasImage => !string.IsNullOrEmpty(PhotoFileString);

        /// <summary>
        /// Null when no send result is recorded.
        /// </summary>
        public bool? IsSentToSap { get; set; }

        /// <summary>
        /// Фотография документа
        /// </summary>
        public string PhotoFileString { get; set; }
    }
}
