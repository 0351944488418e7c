/*
 * Upload payload of raw bytes, a file name, StoreConsCode and a folder task name. It derives from
 * BaseResponse, whereas the sibling commands derive from BaseRequest.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.StoreFile.Commands
{
    public class StoreFileUploadCommand : BaseResponse
    {
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        public string StoreConsCode { get; set; }
        public string FolderTaskName { get; set; }
    }
}
