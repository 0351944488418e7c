/*
 * A PaginatedList of VideoLessonInfo with no members of its own.
 */
namespace Drarotor.RetailService.Mobile.Domain.VideoLessons
{
    public class VideoLessonItems: PaginatedList<VideoLessonInfo>
    {
    }
}
