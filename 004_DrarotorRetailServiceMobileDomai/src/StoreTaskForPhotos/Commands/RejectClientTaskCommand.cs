/*
 * Rejects the task with TaskId; RejectReasonType, when set, can be looked up in
 * Constants.RejectReasonTypes, and ReasonForReject holds free text.
 */
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;

namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands
{
    public class RejectClientTaskCommand : BaseRequest
    {
        public int TaskId { get; set; }
        public RejectReasonTypeEnum? RejectReasonType { get; set; }
        public string ReasonForReject { get; set; }
    }
}
