/*
 * Video lessons block with an optional id, a count, and a VideoLessonInfo item created empty on
 * construction.
 */
using Drarotor.RetailService.Mobile.Domain.VideoLessons;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class HomeVideoLessonsBlock : HomeBlockLoading
    {
        public int? Id { get; set; }
        public VideoLessonInfo Item { get; set; } = new VideoLessonInfo();
        public int Count { get; set; }
    }
}
