/*
 * Gathers the Rtom calls: Mobile ID authorization, finding, creating and editing clients, email
 * and notification settings, product and shop search, basket calculation and offers, purchase, UIN
 * checks, SBP payments, error logging and server config. Every method is one POST to api/Rtom/
 * plus the method's name without Async, with its argument as the body and the 2xx answer read into
 * the declared type. Several routes share result types: RtomClientId serves finding, creating and
 * editing a client, and RtomCalcBasketList serves both basket calculation and offer generation.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Log;
using Drarotor.RetailService.Mobile.Domain.MobileId;
using Drarotor.RetailService.Mobile.Domain.Payment;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;
using Drarotor.RetailService.Mobile.Domain.Rtom.Queries;
using Drarotor.RetailService.Mobile.Domain.Rtom.Requests;
using Drarotor.RetailService.Mobile.Domain.Rtom.Responses;

namespace Drarotor.RetailService.Api.Client
{
    public class RtomClient
    {
        private readonly HttpClient _httpClient;

        public RtomClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// AuthorizeCodeAsync returns MobileIdAuthorizeCode, while CheckAuthorizeAsync reports
        /// through CommandResponse; they are separate POSTs, and this client keeps no state between
        /// them.
        /// </summary>
        public Task<MobileIdAuthorizeCode> AuthorizeCodeAsync(MobileIdAuthorizeCodeCommand command)
            => ApiRequest.PostAsync<MobileIdAuthorizeCode>(_httpClient, "api/Rtom/AuthorizeCode", command);

        public Task<CommandResponse> CheckAuthorizeAsync(MobileIdCheckAuthorizeCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Rtom/CheckAuthorize", command);

        public Task<CommandResponse> CheckEmailAsync(RtomCheckEmailCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Rtom/CheckEmail", command);

        /// <summary>
        /// Checking UINs returns RtomCheckUinsResponse, whereas SendUinsAsync reports only through
        /// CommandResponse.
        /// </summary>
        public Task<RtomCheckUinsResponse> CheckUinsAsync(RtomCheckUinsCommand command)
            => ApiRequest.PostAsync<RtomCheckUinsResponse>(_httpClient, "api/Rtom/CheckUins", command);

        public Task<CreatePaymentResponse> CreatePaymentSbpAsync(CreatePaymentRequest request)
            => ApiRequest.PostAsync<CreatePaymentResponse>(_httpClient, "api/Rtom/CreatePaymentSbp", request);

        public Task<RtomClientId> GetClientAsync(RtomSearchClientQuery query)
            => ApiRequest.PostAsync<RtomClientId>(_httpClient, "api/Rtom/GetClient", query);

        public Task<RtomClientInfo> GetClientInfoAsync(RtomGetClientInfoQuery query)
            => ApiRequest.PostAsync<RtomClientInfo>(_httpClient, "api/Rtom/GetClientInfo", query);

        public Task<RtomHistoryProductItems> GetHistiriesAsync(RtomGetHistoryQuery query)
            => ApiRequest.PostAsync<RtomHistoryProductItems>(_httpClient, "api/Rtom/GetHistiries", query);

        /// <summary>
        /// The answer must be a bare JSON true or false; an empty body or JSON null makes
        /// ReadFromJsonAsync throw JsonException, since bool can't hold null.
        /// </summary>
        public Task<bool> IsPaySuccessAsync(RtomCheckPaySuccess command)
            => ApiRequest.PostAsync<bool>(_httpClient, "api/Rtom/IsPaySuccess", command);

        /// <summary>
        /// The answer body is ignored and only a non-2xx status surfaces, as ApiException, so a
        /// failed log call can itself throw into the caller.
        /// </summary>
        public Task LogErrorAsync(LogRequestModel model)
            => ApiRequest.PostAsync(_httpClient, "api/Rtom/LogError", model);

        public Task<RtomProductItems> SearchProductsAsync(RtomSearchProductQuery query)
            => ApiRequest.PostAsync<RtomProductItems>(_httpClient, "api/Rtom/SearchProducts", query);

        public Task<CommandResponse> SendUinsAsync(RtomSendUinsCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Rtom/SendUins", command);

        public Task<CommandResponse> SetEmailAsync(RtomSetEmailToDiscountCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Rtom/SetEmail", command);

        public Task<RtomCalcBasketList> CalcBasketAsync(RtomCalcBasketCommand command)
            => ApiRequest.PostAsync<RtomCalcBasketList>(_httpClient, "api/Rtom/CalcBasket", command);

        public Task<RtomCalcBasketList> GenerateOfferAsync(RtomGenerateOfferCommand command)
            => ApiRequest.PostAsync<RtomCalcBasketList>(_httpClient, "api/Rtom/GenerateOffer", command);

        /// <summary>
        /// Like every call here, the purchase passes no cancellation token, so once sent it is
        /// bounded only by the HttpClient's timeout.
        /// </summary>
        public Task<RtomPurchase> PurchaseAsync(RtomPurchaseCommand command)
            => ApiRequest.PostAsync<RtomPurchase>(_httpClient, "api/Rtom/Purchase", command);

        public Task<RtomClientId> CreateClientAsync(RtomCreateClientCommand command)
            => ApiRequest.PostAsync<RtomClientId>(_httpClient, "api/Rtom/CreateClient", command);

        public Task<RtomClientId> EditClientAsync(RtomEditClientCommand command)
            => ApiRequest.PostAsync<RtomClientId>(_httpClient, "api/Rtom/EditClient", command);

        public Task<CommandResponse> SetNotificationsAsync(RtomNotificationsClientCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Rtom/SetNotifications", command);

        public Task<RtomGetProductShopsResponse> GetProductShopsAsync(RtomGetProductShopsRequest request)
            => ApiRequest.PostAsync<RtomGetProductShopsResponse>(_httpClient, "api/Rtom/GetProductShops", request);

        /// <summary>
        /// The body is serialized by its runtime type, so the properties of a request derived from
        /// BaseRequest are written too, and they decide between JSON and multipart.
        /// </summary>
        public Task<RtomServerConfig> GetServerConfigAsync(BaseRequest request)
            => ApiRequest.PostAsync<RtomServerConfig>(_httpClient, "api/Rtom/GetServerConfig", request);

        public Task<RtomCheckCanPaySbpResponse> CheckCanPaySbpAsync(RtomCheckCanPaySbpRequest request)
            => ApiRequest.PostAsync<RtomCheckCanPaySbpResponse>(_httpClient, "api/Rtom/CheckCanPaySbp", request);
    }
}
