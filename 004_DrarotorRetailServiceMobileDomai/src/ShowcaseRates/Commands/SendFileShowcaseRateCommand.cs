/*
 * Upload request for one showcase photo file. It carries task, showcase and employee ids, an
 * optional photo id, a flag for camera as the source, and the FileUploadModel payload.
 */
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Common.Domain.Files;

namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands
{
    public class SendFileShowcaseRateCommand : BaseRequest
    {
        public int EmployeeId { get; set; }
        
        public int TaskId { get; set; }
        
        public int? ShowcaseRatePhotoId { get; set; }
        
        public int ShowcaseId { get; set; }
        
        public bool IsCameraSource { get; set; }
        
        public FileUploadModel File { get; set; }
    }
}
