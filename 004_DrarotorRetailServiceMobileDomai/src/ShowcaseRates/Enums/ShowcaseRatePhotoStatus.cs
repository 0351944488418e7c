/*
 * Photo states 1 to 5; the default 0 is not named.
 */
namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums
{
    public enum ShowcaseRatePhotoStatus
    {
        New = 1,
        Draft = 2,
        Send = 3,
        Approved = 4,
        Rejected = 5
    }
}
