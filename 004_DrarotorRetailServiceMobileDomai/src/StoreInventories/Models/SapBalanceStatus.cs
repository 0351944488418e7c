/*
 * Has no explicit values: Success is 0 and the default, Process is 1, and Overtime is 2.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Models
{
    public enum SapBalanceStatus
    {
        Success,
        Process,
        Overtime
    }
}
