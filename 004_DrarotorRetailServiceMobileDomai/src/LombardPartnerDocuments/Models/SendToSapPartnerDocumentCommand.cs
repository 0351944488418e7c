/*
 * Request carrying a whole partner document file record, whose Id the summary marks as the
 * identifying part.
 */
namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    public class SendToSapPartnerDocumentCommand : BaseRequest
    {
        /// <summary>
        /// File.Id PartnerDocumentFile
        /// </summary>
        public PartnerDocumentFile File { get; set; }
    }
}
