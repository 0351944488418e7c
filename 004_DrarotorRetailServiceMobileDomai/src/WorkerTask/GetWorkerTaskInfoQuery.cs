/*
 * MediatR request for one WorkerTaskInfo, chosen by Id.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class GetWorkerTaskInfoQuery : BaseRequest, IRequest<WorkerTaskInfo>
    {
        public int Id { get; set; }
    }
}
