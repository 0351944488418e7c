/*
 * Wraps the store photo report routes of the retail service API: each method posts its command or
 * query object as the body to a fixed route under api/StorePhotoReport through
 * ApiRequest.PostAsync, using the HttpClient given to the constructor, and returns that call's
 * task unawaited. The list and image reads go by POST too, and the four command routes answer with
 * a CommandResponse.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StorePhotoReports;

namespace Drarotor.RetailService.Api.Client
{
    public class StorePhotoReportClient
    {
        /// <summary>
        /// Shared with the caller: this class only holds the HttpClient it was given and never
        /// disposes it.
        /// </summary>
        private readonly HttpClient _httpClient;

        public StorePhotoReportClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<CommandResponse> CreateReportAsync(CreateReportCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StorePhotoReport/CreateReport", command);

        public Task<CommandResponse> DeleteReportAsync(DeleteReportCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StorePhotoReport/DeleteReport", command);

        public Task<CommandResponse> EditReportAsync(EditReportCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StorePhotoReport/EditReport", command);

        public Task<StorePhotoReportImages> GetImagesAsync(GetStorePhotoReportImagesQuery query)
            => ApiRequest.PostAsync<StorePhotoReportImages>(_httpClient, "api/StorePhotoReport/GetImages", query);

        public Task<StorePhotoReportItems> GetListAsync(GetStorePhotoReportsQuery query)
            => ApiRequest.PostAsync<StorePhotoReportItems>(_httpClient, "api/StorePhotoReport/GetList", query);

        public Task<CommandResponse> SendReportAsync(SendReportCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StorePhotoReport/SendReport", command);
    }
}
