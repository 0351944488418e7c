/*
 * Parameterless query for weight-assignment statistics; it adds nothing to BaseRequest.
 */
namespace Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign
{
    public class GetProviderWeightAssignStatQuery : BaseRequest
    {
    }
}
