/*
 * Drives promo-material rating: reading the task, its hint and photos, linking and refreshing
 * tickets, reading the last tickets, and rotating, saving and sending photos. Every call is a POST
 * to api/PromoMaterialRate/ followed by the method's name without Async. Each answer is read from
 * a 2xx JSON body into its declared type. No method takes a cancellation token, so only the
 * HttpClient's timeout bounds a call.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Commands;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Models;
using Drarotor.RetailService.Mobile.Domain.PromoMaterialRates.Queries;

namespace Drarotor.RetailService.Api.Client
{
    public class PromoMaterialRateClient
    {
        private readonly HttpClient _httpClient;

        public PromoMaterialRateClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<PromoMaterialRateHint> GetHintAsync(GetPromoMaterialRateHintQuery query)
            => ApiRequest.PostAsync<PromoMaterialRateHint>(_httpClient, "api/PromoMaterialRate/GetHint", query);

        public Task<PromoMaterialRateTask> GetItemAsync(GetPromoMaterialRateTaskQuery query)
            => ApiRequest.PostAsync<PromoMaterialRateTask>(_httpClient, "api/PromoMaterialRate/GetItem", query);

        public Task<PromoMaterialRateTicketsResponse> GetLastTicketsAsync(GetMaterialRateLastTicketsQuery query)
            => ApiRequest.PostAsync<PromoMaterialRateTicketsResponse>(_httpClient, "api/PromoMaterialRate/GetLastTickets", query);

        public Task<PromoMaterialRatePhoto> GetPromoMaterialPhotoAsync(GetPromoMaterialRatePhotoQuery query)
            => ApiRequest.PostAsync<PromoMaterialRatePhoto>(_httpClient, "api/PromoMaterialRate/GetPromoMaterialPhoto", query);

        public Task<CommandResponse> LinkTicketAsync(LinkTicketCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/PromoMaterialRate/LinkTicket", command);

        public Task<CommandResponse> RefreshTicketsAsync(RefreshTicketsCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/PromoMaterialRate/RefreshTickets", command);

        public Task<RotatePromoMaterialRatePhotoResponse> RotatePhotoAsync(RotatePromoMaterialRatesPhotoCommand command)
            => ApiRequest.PostAsync<RotatePromoMaterialRatePhotoResponse>(_httpClient, "api/PromoMaterialRate/RotatePhoto", command);

        /// <summary>
        /// Saving reports through CommandResponse, whereas SendFileAsync returns
        /// PromoMaterialRatePhotoUpdated, so callers read different types for these two photo
        /// steps.
        /// </summary>
        public Task<CommandResponse> SavePhotosAsync(SavePhotosPromoMaterialRateCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/PromoMaterialRate/SavePhotos", command);

        /// <summary>
        /// The file goes as multipart/form-data only when SendFilePromoMaterialRateCommand has a
        /// public property typed exactly FileParameter; a property of a derived type, or a field,
        /// is not detected, and the command then goes as JSON.
        /// </summary>
        public Task<PromoMaterialRatePhotoUpdated> SendFileAsync(SendFilePromoMaterialRateCommand command)
            => ApiRequest.PostAsync<PromoMaterialRatePhotoUpdated>(_httpClient, "api/PromoMaterialRate/SendFile", command);
    }
}
