namespace Drarotor.RetailService.Mobile.Domain.WorkerTask
{
    /// <summary>
    /// Тип задачи
    /// </summary>
    public enum WorkerTaskType
    {
    }
}
