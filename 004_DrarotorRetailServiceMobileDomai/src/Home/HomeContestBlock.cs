/*
 * Contest block with an optional id and a count. Item is created as an empty ContestInfo, so it
 * starts non-null.
 */
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeContestBlock : HomeBlockLoading
    {
        public int? Id { get; set; }
        public ContestInfo Item { get; set; } = new ContestInfo();
        public int Count { get; set; }
    }
}
