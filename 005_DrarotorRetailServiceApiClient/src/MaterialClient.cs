/*
 * Looks up one material by barcode with a single JSON POST and reads the 2xx answer into a
 * Material; other statuses throw ApiException.
 */
using Drarotor.RetailService.Mobile.Domain.Materials;

namespace Drarotor.RetailService.Api.Client
{
    public class MaterialClient
    {
        private readonly HttpClient _httpClient;

        public MaterialClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<Material> GetMaterialAsync(GetMaterialByBarcodeQuery query)
            => ApiRequest.PostAsync<Material>(_httpClient, "api/Material/GetMaterial", query);
    }
}
