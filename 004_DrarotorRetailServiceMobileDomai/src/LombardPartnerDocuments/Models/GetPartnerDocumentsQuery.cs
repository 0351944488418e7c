namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Пауэрполл запрашивает список документов для партнера
    /// </summary>
    public class GetPartnerDocumentsQuery : BaseRequest
    {
        /// <summary>
        /// Полный код партнера
        /// </summary>
        public string PartnerFullCode { get; set; }
    }
}
