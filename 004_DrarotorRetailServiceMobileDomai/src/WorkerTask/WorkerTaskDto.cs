using System;
using Drarotor.RetailService.Common.Domain.WorkerTask;

namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class WorkerTaskDto : BaseResponse
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public string ShortDescription { get; set; }
        public string CreatorFullName { get; set; }
        public DateTime DeadlineDate { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsCompleted { get; set; }
        public DateTime? CompletionDate { get; set; }
        public WorkerTaskType Type { get; set; }

        /// <summary>
        /// Computed on each read from IsCompleted, DeadlineDate and the local date, so it is not
        /// stored and can change from one day to the next.
        /// </summary>
        public WorkerTaskStatusType StatusType => _getStatus();

        private WorkerTaskStatusType _getStatus()
        {
            var status = WorkerTaskStatusType.Completed;

            // Only the date part counts: a task due today is Active until midnight and Overdue
            // from the next day. A completed task is always Completed, whatever its deadline.
            if (!IsCompleted && DeadlineDate.Date < DateTime.Today)
                status = WorkerTaskStatusType.Overdue;
            else if (!IsCompleted)
                status = WorkerTaskStatusType.Active;

            return status;
        }
    }
}
