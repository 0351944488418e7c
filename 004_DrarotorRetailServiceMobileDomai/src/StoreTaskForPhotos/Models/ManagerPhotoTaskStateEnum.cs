namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    /// <summary>
    /// Состояние задания менеджера на фото
    /// </summary>
    public enum ManagerPhotoTaskStateEnum
    {
    }
}
