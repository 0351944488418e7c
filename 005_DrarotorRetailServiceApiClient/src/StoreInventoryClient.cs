/*
 * Reads inventory data: details grouped by TMC, an inventory's info, the store balance and an
 * employee's stores. Each query is posted as JSON and each 2xx body is read into its declared
 * model; a non-2xx status throws ApiException.
 */
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Models;
using Drarotor.RetailService.Mobile.Domain.StoreInventories.Queries;

namespace Drarotor.RetailService.Api.Client
{
    public class StoreInventoryClient
    {
        private readonly HttpClient _httpClient;

        public StoreInventoryClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<InventorySalesReviceByTMCItems> GetDetailsGroupTMCAsync(GetInventorySalesReviseByTMC query)
            => ApiRequest.PostAsync<InventorySalesReviceByTMCItems>(_httpClient, "api/StoreInventory/GetDetailsGroupTMC", query);

        public Task<InventoryBookHeadItem> GetInventoryAsync(GetInventoryInfoQuery query)
            => ApiRequest.PostAsync<InventoryBookHeadItem>(_httpClient, "api/StoreInventory/GetInventory", query);

        /// <summary>
        /// The balance answer is a GetBalanceSapResponse, read with the same case-sensitive
        /// camelCase matching as every other call.
        /// </summary>
        public Task<GetBalanceSapResponse> GetStoreBalanceAsync(GetSapBalanceQuery query)
            => ApiRequest.PostAsync<GetBalanceSapResponse>(_httpClient, "api/StoreInventory/GetStoreBalance", query);

        public Task<InventoryEmployeeStores> GetStoresAsync(GetInventoryStoresQuery query)
            => ApiRequest.PostAsync<InventoryEmployeeStores>(_httpClient, "api/StoreInventory/GetStores", query);
    }
}
