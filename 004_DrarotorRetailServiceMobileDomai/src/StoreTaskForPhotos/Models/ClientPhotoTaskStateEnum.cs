namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    /// <summary>
    /// Состояние задания клиента на фото
    /// </summary>
    public enum ClientPhotoTaskStateEnum
    {
    }
}
