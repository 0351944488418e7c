/*
 * Sends session text as JSON and an image as multipart/form-data.
 */
using Drarotor.RetailService.Common.Domain.Sessions;

namespace Drarotor.RetailService.Api.Client
{
    public class SessionClient
    {
        private readonly HttpClient _httpClient;

        public SessionClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// The FileParameter property makes this multipart: sessionKey becomes a text field holding
        /// the Guid, and the stream part is named "file", with its file name defaulting to "file".
        /// </summary>
        public Task SendImage2Async(Guid sessionKey, FileParameter file)
            => ApiRequest.PostAsync(_httpClient, "api/Session/SendImage2", new { sessionKey, file });

        public Task SendTextAsync(SendTextCommand command)
            => ApiRequest.PostAsync(_httpClient, "api/Session/SendText", command);
    }
}
