/*
 * Sends a contact-to-manager command as a JSON POST and reads the 2xx answer into a
 * CommandResponse; any other status throws ApiException instead.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.ContactToManager;

namespace Drarotor.RetailService.Api.Client
{
    public class ContactToManagerClient
    {
        private readonly HttpClient _httpClient;

        public ContactToManagerClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<CommandResponse> SendAsync(ContactToManagerCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/ContactToManager/Send", command);
    }
}
