/*
 * Fetches home info and home item info as JSON answers, and removes pop-up messages through the
 * body-less overload, whose only result is the success status.
 */
using Drarotor.RetailService.Mobile.Domain.Home;

namespace Drarotor.RetailService.Api.Client
{
    public class HomeClient
    {
        private readonly HttpClient _httpClient;

        public HomeClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<HomeInfo> GetHomeInfoAsync(GetHomeInfoQuery query)
            => ApiRequest.PostAsync<HomeInfo>(_httpClient, "api/Home/GetHomeInfo", query);

        public Task<HomeItemsInfo> GetHomeItemsInfoAsync(GetHomeItemsInfoQuery query)
            => ApiRequest.PostAsync<HomeItemsInfo>(_httpClient, "api/Home/GetHomeItemsInfo", query);

        /// <summary>
        /// Awaiting the task confirms a 2xx; any other status throws ApiException.
        /// </summary>
        public Task RemovePopUpMessagesAsync(RemovePopUpMessagesCommand command)
            => ApiRequest.PostAsync(_httpClient, "api/Home/RemovePopUpMessages", command);
    }
}
