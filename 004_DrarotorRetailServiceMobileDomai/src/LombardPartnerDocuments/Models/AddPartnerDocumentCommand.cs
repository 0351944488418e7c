using System.Collections.Generic;

using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models
{
    /// <summary>
    /// Пауерполл добавляет новый документ
    /// </summary>
    public class AddPartnerDocumentCommand : BaseRequest
    {
        /// <summary>
        /// Полный код партнера, для которого загружается документ
        /// </summary>
        public string PartnerFullCode { get; set; }

        /// <summary>
        /// Массив загружаемых документов
        /// </summary>
        public List<PartnerUploadFile> Files { get; set; }
    }
}
