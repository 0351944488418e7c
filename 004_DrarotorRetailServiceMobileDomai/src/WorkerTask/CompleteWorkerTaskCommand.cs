/*
 * MediatR command answered with WorkerTaskInfo; carries the task Id, an assignee comment, and an
 * image as a name plus raw bytes.
 */
using MediatR;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class CompleteWorkerTaskCommand : BaseRequest, IRequest<WorkerTaskInfo>
    {
        public int Id { get; set; }
        public string AssigneeComment { get; set; }
        public string ImageName { get; set; }
        public byte[] ImageFile { get; set; }
    }
}
