using Drarotor.RetailService.Mobile.Domain.Employee;
using Drarotor.RetailService.Mobile.Domain.Employee.Models;

namespace Drarotor.RetailService.Api.Client
{
    public class EmployeeClient
    {
        private readonly HttpClient _httpClient;

        public EmployeeClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<GetSapAccountInfoResponse> GetSapAccountInfoAsync(GetSapAccountInfoRequest request)
            => ApiRequest.PostAsync<GetSapAccountInfoResponse>(_httpClient, "api/Employee/GetSapAccountInfo", request);

        public Task SendUnhandleErrorAsync(SendUnhandleErrorCommand command)
            => ApiRequest.PostAsync(_httpClient, "api/Employee/SendUnhandleError", command);

        public Task UpdateLastActivityAsync(UpdateLastActivityCommand command)
            => ApiRequest.PostAsync(_httpClient, "api/Employee/UpdateLastActivity", command);

        public Task<UpdateSapAccountPasswordResponse> UpdateSapAccountPasswordAsync(UpdateSapAccountPasswordCommand command)
            => ApiRequest.PostAsync<UpdateSapAccountPasswordResponse>(_httpClient, "api/Employee/UpdateSapAccountPassword", command);
    }
}
