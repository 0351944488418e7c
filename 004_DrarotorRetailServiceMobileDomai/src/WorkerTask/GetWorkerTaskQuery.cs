/*
 * MediatR request for one WorkerTaskDto, chosen by TaskId.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class GetWorkerTaskQuery : BaseRequest, IRequest<WorkerTaskDto>
    {
        public int TaskId { get; set; }
    }
}
