namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    /// <summary>
    /// Приоритет задания на фото
    /// </summary>
    public enum StoreTaskPriorityEnum
    {
    }
}
