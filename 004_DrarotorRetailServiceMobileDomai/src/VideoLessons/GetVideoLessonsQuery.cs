/*
 * MediatR request for a VideoLessonItems page by PageIndex and PageSize, with a search text and a
 * StoreType purpose.
 */
using MediatR;
using Drarotor.RetailService.Common.Domain;

namespace Drarotor.RetailService.Mobile.Domain.VideoLessons
{
    public class GetVideoLessonsQuery : BaseRequest, IRequest<VideoLessonItems>
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SearchString { get; set; }
        public StoreType PurposeType { get; set; }
    }
}
