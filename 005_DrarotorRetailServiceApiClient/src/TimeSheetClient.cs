/*
 * Posts a time sheet query to api/TimeSheet/GetTimeSheet through ApiRequest.PostAsync on the
 * HttpClient given to the constructor and returns the typed task.
 */
using Drarotor.RetailService.Mobile.Domain.TimeSheets;

namespace Drarotor.RetailService.Api.Client
{
    public class TimeSheetClient
    {
        private readonly HttpClient _httpClient;

        public TimeSheetClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<TimeSheet> GetTimeSheetAsync(GetTimeSheetQuery query)
            => ApiRequest.PostAsync<TimeSheet>(_httpClient, "api/TimeSheet/GetTimeSheet", query);
    }
}
