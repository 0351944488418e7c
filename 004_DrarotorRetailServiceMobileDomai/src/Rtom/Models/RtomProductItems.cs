/*
 * Names a paginated list of products by closing PaginatedList.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomProductItems : PaginatedList<RtomProduct>
    {
        
    }
}
