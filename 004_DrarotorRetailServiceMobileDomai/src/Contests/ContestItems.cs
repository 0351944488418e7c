/*
 * Names a paginated list of ContestInfo without adding any members.
 */
namespace Drarotor.RetailService.Mobile.Domain.Contests
{
    public class ContestItems : PaginatedList<ContestInfo>
    {
    }
}
