/*
 * Reads the news list and one news item's info through two JSON POSTs, using the same route names,
 * GetItems and GetItemInfo, as the contest calls.
 */
using Drarotor.RetailService.Mobile.Domain.News;

namespace Drarotor.RetailService.Api.Client
{
    public class NewsClient
    {
        private readonly HttpClient _httpClient;

        public NewsClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<NewsInfo> GetItemInfoAsync(GetNewsInfoQuery query)
            => ApiRequest.PostAsync<NewsInfo>(_httpClient, "api/News/GetItemInfo", query);

        public Task<NewsItems> GetItemsAsync(GetNewsQuery query)
            => ApiRequest.PostAsync<NewsItems>(_httpClient, "api/News/GetItems", query);
    }
}
