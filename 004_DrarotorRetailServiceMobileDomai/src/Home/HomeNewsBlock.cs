/*
 * News block shaped like the contest block: an optional id, a count, and an Item created as an
 * empty NewsInfo.
 */
using Drarotor.RetailService.Mobile.Domain.News;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeNewsBlock : HomeBlockLoading
    {
        public int? Id { get; set; }
        public NewsInfo Item { get; set; } = new NewsInfo();
        public int Count { get; set; }
    }
}
