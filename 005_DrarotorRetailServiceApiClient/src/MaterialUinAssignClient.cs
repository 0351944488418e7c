/*
 * Reads a material's UIN data by barcode and assigns a UIN, each through one JSON POST on the
 * shared HttpClient.
 */
using Drarotor.RetailService.Mobile.Domain.MaterialUinAssign;

namespace Drarotor.RetailService.Api.Client
{
    public class MaterialUinAssignClient
    {
        private readonly HttpClient _httpClient;

        public MaterialUinAssignClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// The assignment answers with MaterialUinSap, a different type from the MaterialUin that
        /// GetItemAsync reads.
        /// </summary>
        public Task<MaterialUinSap> AssignUinAsync(AssignUinMaterialCommand command)
            => ApiRequest.PostAsync<MaterialUinSap>(_httpClient, "api/MaterialUinAssign/AssignUin", command);

        public Task<MaterialUin> GetItemAsync(GetMaterialUinByBarcodeQuery query)
            => ApiRequest.PostAsync<MaterialUin>(_httpClient, "api/MaterialUinAssign/GetItem", query);
    }
}
