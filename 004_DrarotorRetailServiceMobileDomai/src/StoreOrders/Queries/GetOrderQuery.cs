/*
 * Request with an optional integer OrderNumber, which is null when unspecified.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;

public class GetOrderQuery : BaseRequest
{
    public int? OrderNumber { get; set; }
}
