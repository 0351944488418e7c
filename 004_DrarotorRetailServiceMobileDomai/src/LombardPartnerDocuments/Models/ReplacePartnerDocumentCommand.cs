namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Пауэрполл заменяет новый документ
    /// </summary>
    public class ReplacePartnerDocumentCommand : BaseRequest
    {
        /// <summary>
        /// Id файла, который нужно заменить
        /// </summary>
        public int LombardPartnerDocumentId { get; set; }

        /// <summary>
        /// Информаци по заменяемому документу
        /// </summary>
        public PartnerUploadFile File { get; set; }
    }
}
