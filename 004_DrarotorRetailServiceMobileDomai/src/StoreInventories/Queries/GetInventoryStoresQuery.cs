/*
 * Request carrying a single SearchString value beyond BaseRequest.
 */
namespace Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;

public class GetInventoryStoresQuery : BaseRequest
{
    public string SearchString { get; set; }
}
