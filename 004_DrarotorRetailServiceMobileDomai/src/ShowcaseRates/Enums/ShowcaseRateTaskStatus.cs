/*
 * Task states 1 to 4, with Caclulated at 3.
 */
namespace Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Enums
{
    public enum ShowcaseRateTaskStatus
    {
        StoreProcesses = 1,
        MerchandisingProcesses = 2,
        Caclulated = 3,
        Deleted = 4
    }
}
