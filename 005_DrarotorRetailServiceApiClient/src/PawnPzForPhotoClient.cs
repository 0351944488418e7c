/*
 * Lists PawnPz items for photographing, adds their photos and rotates a photo. Each method posts
 * its argument and reads the answer into its declared type. Adding photos reports through
 * CommandResponse, GetListAsync returns PawnPzForPhotoPzItems and rotation returns
 * RotatePawnPzPhotoResponse.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Commands;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Models;
using Drarotor.RetailService.Mobile.Domain.PawnPzForPhotos.Queries;

namespace Drarotor.RetailService.Api.Client
{
    public class PawnPzForPhotoClient
    {
        private readonly HttpClient _httpClient;

        public PawnPzForPhotoClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// The photos travel as multipart only if AddPzPhotosCommand has a property typed
        /// FileParameter; otherwise every property, byte arrays included, is written into the JSON
        /// body.
        /// </summary>
        public Task<CommandResponse> AddPzPhotosAsync(AddPzPhotosCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/PawnPzForPhoto/AddPzPhotos", command);

        public Task<PawnPzForPhotoPzItems> GetListAsync(GetPzForPhotoFromSapQuery query)
            => ApiRequest.PostAsync<PawnPzForPhotoPzItems>(_httpClient, "api/PawnPzForPhoto/GetList", query);

        public Task<RotatePawnPzPhotoResponse> RotatePhotoAsync(RotatePawnPzPhotoCommand command)
            => ApiRequest.PostAsync<RotatePawnPzPhotoResponse>(_httpClient, "api/PawnPzForPhoto/RotatePhoto", command);
    }
}
