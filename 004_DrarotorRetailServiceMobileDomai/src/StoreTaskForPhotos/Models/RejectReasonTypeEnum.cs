namespace Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models
{
    /// <summary>
    /// Причина отказа от задания на фото; подписи в Constants.RejectReasonTypes
    /// </summary>
    public enum RejectReasonTypeEnum
    {
        MaterialNotFound,
        MaterialSold,
        MaterialDefect,
        AnotherReason
    }
}
