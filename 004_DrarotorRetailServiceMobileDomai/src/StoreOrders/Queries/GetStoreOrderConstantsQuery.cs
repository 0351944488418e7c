/*
 * Request type with no fields of its own beyond BaseRequest.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;

public class GetStoreOrderConstantsQuery : BaseRequest
{
}
