/*
 * Wraps the employee endpoints: blocking, SAP account info and password change, logs, unhandled
 * errors, last activity and settings. Calls that return data read the 2xx JSON body into the
 * declared type. SendUnhandleErrorAsync and UpdateLastActivityAsync use the body-less overload, so
 * only the status is checked and the answer's body is discarded with the response.
 */
using Drarotor.RetailService.Mobile.Domain;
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

        public Task<CommandResponse> BlockEmployeeAsync(BlockEmployeeCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Employee/BlockEmployee", command);

        public Task<GetSapAccountInfoResponse> GetSapAccountInfoAsync(GetSapAccountInfoRequest request)
            => ApiRequest.PostAsync<GetSapAccountInfoResponse>(_httpClient, "api/Employee/GetSapAccountInfo", request);

        public Task<CommandResponse> SendLogsAsync(SendLogsCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Employee/SendLogs", command);

        /// <summary>
        /// No cancellation token is passed here or anywhere in this client, so a hung request ends
        /// only on the HttpClient's own timeout.
        /// </summary>
        public Task SendUnhandleErrorAsync(SendUnhandleErrorCommand command)
            => ApiRequest.PostAsync(_httpClient, "api/Employee/SendUnhandleError", command);

        public Task UpdateLastActivityAsync(UpdateLastActivityCommand command)
            => ApiRequest.PostAsync(_httpClient, "api/Employee/UpdateLastActivity", command);

        public Task<UpdateSapAccountPasswordResponse> UpdateSapAccountPasswordAsync(UpdateSapAccountPasswordCommand command)
            => ApiRequest.PostAsync<UpdateSapAccountPasswordResponse>(_httpClient, "api/Employee/UpdateSapAccountPassword", command);

        public Task<CommandResponse> UpdateSettingsAsync(UpdateSettingsEmployeeCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Employee/UpdateSettings", command);
    }
}
