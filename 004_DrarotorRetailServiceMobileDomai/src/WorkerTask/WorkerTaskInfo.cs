/*
 * WorkerTaskDto's fields and computed status, plus both comments and an optional image file.
 */
namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    public class WorkerTaskInfo : WorkerTaskDto
    {
        public string AssigneeComment { get; set; }
        public string CreatorComment { get; set; }
        public int? FileId { get; set; }
        public string ImageFileString { get; set; }
    }
}
