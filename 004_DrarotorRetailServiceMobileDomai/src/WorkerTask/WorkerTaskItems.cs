/*
 * A PaginatedList of WorkerTaskDto with no members of its own.
 */
namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class WorkerTaskItems: PaginatedList<WorkerTaskDto>
    {
    }
}
