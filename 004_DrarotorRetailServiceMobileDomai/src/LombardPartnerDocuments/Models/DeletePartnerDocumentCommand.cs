namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Пауэрполл удаляем файл
    /// </summary>
    public class DeletePartnerDocumentCommand : BaseRequest
    {
        /// <summary>
        /// Id удаляемого файла
        /// </summary>
        public int LombardPartnerDocumentId { get; set; }
    }
}
