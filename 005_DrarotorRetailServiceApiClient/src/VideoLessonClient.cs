/*
 * Fetches video lesson data by posting a query through ApiRequest.PostAsync on the injected
 * HttpClient: GetItems to api/VideoLesson/GetItems for VideoLessonItems, GetItemInfo to
 * api/VideoLesson/GetItemInfo for a VideoLessonInfo.
 */
using Drarotor.RetailService.Mobile.Domain.VideoLessons;

namespace Drarotor.RetailService.Api.Client
{
    public class VideoLessonClient
    {
        private readonly HttpClient _httpClient;

        public VideoLessonClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<VideoLessonInfo> GetItemInfoAsync(GetVideoLessonInfoQuery query)
            => ApiRequest.PostAsync<VideoLessonInfo>(_httpClient, "api/VideoLesson/GetItemInfo", query);

        public Task<VideoLessonItems> GetItemsAsync(GetVideoLessonsQuery query)
            => ApiRequest.PostAsync<VideoLessonItems>(_httpClient, "api/VideoLesson/GetItems", query);
    }
}
