/*
 * Handles showcase rating: reading a task and a showcase photo, rotating a photo, saving photos
 * and sending a file. It follows the same call pattern as the promo-material rating client, with
 * routes under api/ShowcaseRate and its own command and result types.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Commands;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Models;
using Drarotor.RetailService.Mobile.Domain.ShowcaseRates.Queries;

namespace Drarotor.RetailService.Api.Client
{
    public class ShowcaseRateClient
    {
        private readonly HttpClient _httpClient;

        public ShowcaseRateClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<ShowcaseRateTask> GetItemAsync(GetShowcaseRateTaskQuery query)
            => ApiRequest.PostAsync<ShowcaseRateTask>(_httpClient, "api/ShowcaseRate/GetItem", query);

        public Task<ShowcaseRatePhoto> GetShowcasePhotoAsync(GetShowcaseRatePhotoQuery query)
            => ApiRequest.PostAsync<ShowcaseRatePhoto>(_httpClient, "api/ShowcaseRate/GetShowcasePhoto", query);

        public Task<RotateShowcaseRatePhotoResponse> RotatePhotoAsync(RotateShowcaseRatePhotoCommand command)
            => ApiRequest.PostAsync<RotateShowcaseRatePhotoResponse>(_httpClient, "api/ShowcaseRate/RotatePhoto", command);

        public Task<CommandResponse> SavePhotosAsync(SavePhotosShowcaseRateCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/ShowcaseRate/SavePhotos", command);

        /// <summary>
        /// This goes as multipart/form-data only if SendFileShowcaseRateCommand has a public
        /// property typed FileParameter; each other property then becomes a text field formatted
        /// with the invariant culture.
        /// </summary>
        public Task<ShowcaseRatePhotoUpdated> SendFileAsync(SendFileShowcaseRateCommand command)
            => ApiRequest.PostAsync<ShowcaseRatePhotoUpdated>(_httpClient, "api/ShowcaseRate/SendFile", command);
    }
}
