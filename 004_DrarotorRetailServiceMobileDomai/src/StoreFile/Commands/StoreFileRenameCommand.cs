/*
 * Request to rename a store file from OldName to NewName.
 */
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.StoreFile.Commands
{
    public class StoreFileRenameCommand : BaseRequest
    {
        public string OldName { get; set; }
        public string NewName { get; set; }
    }
}
