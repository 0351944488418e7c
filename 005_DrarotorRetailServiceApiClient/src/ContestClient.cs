/*
 * Reads contest data through three JSON POSTs on one shared HttpClient: one contest's info, a list
 * of contests, and a read-only list of winners.
 */
using Drarotor.RetailService.Mobile.Domain.Contests;

namespace Drarotor.RetailService.Api.Client
{
    public class ContestClient
    {
        private readonly HttpClient _httpClient;

        public ContestClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<ContestInfo> GetItemInfoAsync(GetContestInfoQuery query)
            => ApiRequest.PostAsync<ContestInfo>(_httpClient, "api/Contest/GetItemInfo", query);

        public Task<ContestItems> GetItemsAsync(GetContestsQuery query)
            => ApiRequest.PostAsync<ContestItems>(_httpClient, "api/Contest/GetItems", query);

        /// <summary>
        /// The winners body must be a JSON array; a JSON null answer comes back as a null list, not
        /// an empty one.
        /// </summary>
        public Task<IReadOnlyList<ContestWinner>> GetWinnersAsync(GetContestWinnersQuery query)
            => ApiRequest.PostAsync<IReadOnlyList<ContestWinner>>(_httpClient, "api/Contest/GetWinners", query);
    }
}
