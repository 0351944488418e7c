namespace Drarotor.RetailService.Mobile.Domain.Enums
{
    /// <summary>
    /// Состояние фотоотчета; отправить, изменить или удалить можно только черновик
    /// </summary>
    public enum StorePhotoReportStateEnum
    {
        Draft
    }
}
