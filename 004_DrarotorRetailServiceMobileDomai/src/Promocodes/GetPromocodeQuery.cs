/*
 * Parameterless query for a promocode; it adds nothing to BaseRequest.
 */
namespace Drarotor.RetailService.Mobile.Domain.Promocodes
{
    public class GetPromocodeQuery : BaseRequest
    {
    }
}
