/*
 * Defines a history product as the base product, along with a paginated list of them.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Models
{
    public class RtomHistoryProduct : RtomProductBase
    {
    }

    public class RtomHistoryProductItems : PaginatedList<RtomHistoryProduct>
    {
    }
}
