namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    /// <summary>
    /// Состояние согласования фото
    /// </summary>
    public enum PhotoAgreementState
    {
    }
}
