/*
 * MediatR request for a WorkerTaskItems page; SelectedStatus is the same type that
 * WorkerTaskDto.StatusType computes.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class GetWorkerTasksQuery : BaseRequest, IRequest<WorkerTaskItems>
    {
        public WorkerTaskStatusType SelectedStatus { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
