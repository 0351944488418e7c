/*
 * Sends store photo task requests to the retail service API: each method posts its command or
 * query as the body to a fixed route under api/StoreTaskForPhoto through ApiRequest.PostAsync,
 * using the HttpClient handed to the constructor, and returns that call's task unawaited. No state
 * is kept beyond that HttpClient, so the methods need no order among themselves.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Models;
using Drarotor.RetailService.Mobile.Domain.StoreTaskForPhotos.Queries;

namespace Drarotor.RetailService.Api.Client
{
    public class StoreTaskForPhotoClient
    {
        private readonly HttpClient _httpClient;

        public StoreTaskForPhotoClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<CommandResponse> ConfirmSendingMaterialPhotoAsync(ConfirmSendingMaterialPhotoCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreTaskForPhoto/ConfirmSendingMaterialPhoto", command);

        public Task<CommandResponse> DeleteClientPhotoAsync(DeleteClientPhotoCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreTaskForPhoto/DeleteClientPhoto", command);

        /// <summary>
        /// The list is fetched by POST as well, with the query object as the body.
        /// </summary>
        public Task<StoreTaskForPhotoItems> GetListAsync(GetStoreTaskForPhotosQuery query)
            => ApiRequest.PostAsync<StoreTaskForPhotoItems>(_httpClient, "api/StoreTaskForPhoto/GetList", query);

        public Task<CommandResponse> RejectClientTaskAsync(RejectClientTaskCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreTaskForPhoto/RejectClientTask", command);

        /// <summary>
        /// Both rotate routes answer with a RotatePhotoResponse rather than a CommandResponse; they
        /// differ only in route and command type.
        /// </summary>
        public Task<RotatePhotoResponse> RotateMaterialPhotoAsync(RotateMaterialPhotoCommand command)
            => ApiRequest.PostAsync<RotatePhotoResponse>(_httpClient, "api/StoreTaskForPhoto/RotateMaterialPhoto", command);

        public Task<RotatePhotoResponse> RotatePhotoFromManagerAsync(RotatePhotoFromManagerCommand command)
            => ApiRequest.PostAsync<RotatePhotoResponse>(_httpClient, "api/StoreTaskForPhoto/RotatePhotoFromManager", command);

        public Task<CommandResponse> SendClientPhotoAsync(SendClientPhotoCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/StoreTaskForPhoto/SendClientPhoto", command);

        /// <summary>
        /// The upload answers with a StoreTaskForPhoto model rather than a CommandResponse.
        /// </summary>
        public Task<StoreTaskForPhoto> UploadFileAsync(UploadFileStoreTaskForPhotoCommand command)
            => ApiRequest.PostAsync<StoreTaskForPhoto>(_httpClient, "api/StoreTaskForPhoto/UploadFile", command);
    }
}
