/*
 * MediatR request for one VideoLessonInfo, chosen by Id.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.VideoLessons
{
    public class GetVideoLessonInfoQuery : BaseRequest, IRequest<VideoLessonInfo>
    {
        public int Id { get; set; }
    }
}
