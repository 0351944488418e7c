/*
 * States 1 to 3 and 5; there is no value 4.
 */
namespace Drarotor.RetailService.Mobile.Domain.Payment
{
    public enum PaymentState
    {
        Create = 1, Success = 2, Canceled = 3,
        Unknown = 5,
    }
}
