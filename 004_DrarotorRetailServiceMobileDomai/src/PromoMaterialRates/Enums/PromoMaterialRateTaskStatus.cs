/*
 * Task states 1 to 4, numbered like ShowcaseRateTaskStatus except that the third is Rated.
 */
namespace Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Enums
{
    public enum PromoMaterialRateTaskStatus
    {
        StoreProcesses = 1,
        MerchandisingProcesses = 2,
        Rated = 3,
        Deleted = 4
    }
}
