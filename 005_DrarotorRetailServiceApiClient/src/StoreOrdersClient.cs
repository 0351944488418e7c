/*
 * Covers store orders: constants, the list, a single order and its Ozon variant, images by SAP
 * codes, courier setting, packet sending, order updates and UIN validation. Reads return their own
 * models, while every command returns OrderResponse, so callers check one result type for each
 * change. Each route is api/StoreOrders/ plus the method name without Async.
 */
using Drarotor.RetailService.Mobile.Domain.Files;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Commands;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Models;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Queries;
using Drarotor.RetailService.Mobile.Domain.StoreOrders.Responses;

namespace Drarotor.RetailService.Api.Client
{
    public class StoreOrdersClient
    {
        private readonly HttpClient _httpClient;

        public StoreOrdersClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<StoreOrderConstantsDto> GetConstantsAsync(GetStoreOrderConstantsQuery query)
            => ApiRequest.PostAsync<StoreOrderConstantsDto>(_httpClient, "api/StoreOrders/GetConstants", query);

        /// <summary>
        /// Image bytes arrive inside the JSON answer and are read into one ImageBytesBySapCodes
        /// object, so a large set of images is held in memory at once.
        /// </summary>
        public Task<ImageBytesBySapCodes> GetImageBytesBySapCodesAsync(GetImageBytesBySapCodesQuery query)
            => ApiRequest.PostAsync<ImageBytesBySapCodes>(_httpClient, "api/StoreOrders/GetImageBytesBySapCodes", query);

        /// <summary>
        /// GetItemAsync and GetOzonItemAsync send the same GetOrderQuery type to different routes
        /// and read different models, StoreOrderDto and OzonStoreOrderDto.
        /// </summary>
        public Task<StoreOrderDto> GetItemAsync(GetOrderQuery query)
            => ApiRequest.PostAsync<StoreOrderDto>(_httpClient, "api/StoreOrders/GetItem", query);

        /// <summary>
        /// Despite its Get name, this posts a SetCourierCommand and returns OrderResponse, the same
        /// type as the other command calls.
        /// </summary>
        public Task<OrderResponse> GetItemWithCourierAsync(SetCourierCommand command)
            => ApiRequest.PostAsync<OrderResponse>(_httpClient, "api/StoreOrders/GetItemWithCourier", command);

        public Task<StoreOrderItems> GetListAsync(GetOrdersQuery query)
            => ApiRequest.PostAsync<StoreOrderItems>(_httpClient, "api/StoreOrders/GetList", query);

        public Task<OzonStoreOrderDto> GetOzonItemAsync(GetOrderQuery query)
            => ApiRequest.PostAsync<OzonStoreOrderDto>(_httpClient, "api/StoreOrders/GetOzonItem", query);

        public Task<OrderResponse> SendPacketAsync(SendPacketCommand command)
            => ApiRequest.PostAsync<OrderResponse>(_httpClient, "api/StoreOrders/SendPacket", command);

        public Task<OrderResponse> UpdateOrderAsync(UpdateOrderCommand command)
            => ApiRequest.PostAsync<OrderResponse>(_httpClient, "api/StoreOrders/UpdateOrder", command);

        public Task<OrderResponse> UpdateOzonOrderAsync(UpdateNotProcessedOzonOrderCommand command)
            => ApiRequest.PostAsync<OrderResponse>(_httpClient, "api/StoreOrders/UpdateOzonOrder", command);

        public Task<OrderResponse> ValidateUinAsync(ValidateUinCommand command)
            => ApiRequest.PostAsync<OrderResponse>(_httpClient, "api/StoreOrders/ValidateUin", command);
    }
}
