/*
 * Photo states 1 to 6, which adds Empty beyond the showcase photo statuses.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums
{
    public enum PromoMaterialRatePhotoStatus
    {
        New = 1,
        Draft = 2,
        Send = 3,
        Approved = 4,
        Rejected = 5,
        Empty = 6
    }
}
