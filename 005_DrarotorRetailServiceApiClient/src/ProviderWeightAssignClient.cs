/*
 * Assigns a provider weight, reads a material by UIN and reads assignment statistics through three
 * JSON POSTs on one HttpClient. Every 2xx body is read into its declared type, and other statuses
 * throw ApiException.
 */
using Drarotor.RetailService.Mobile.Domain.MaterialUinAssign;
using Drarotor.RetailService.Mobile.Domain.ProviderWeightAssign;

namespace Drarotor.RetailService.Api.Client
{
    public class ProviderWeightAssignClient
    {
        private readonly HttpClient _httpClient;

        public ProviderWeightAssignClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<AssignProviderWeightResponse> AssignProviderWeightAsync(AssignProviderWeightCommand command)
            => ApiRequest.PostAsync<AssignProviderWeightResponse>(_httpClient, "api/ProviderWeightAssign/AssignProviderWeight", command);

        /// <summary>
        /// The query is written with camelCase names, and the answer is matched to
        /// ProviderWeightAssignMaterialDto case-sensitively, so a field named with different case
        /// stays unset.
        /// </summary>
        public Task<ProviderWeightAssignMaterialDto> GetMaterialByUinAsync(GetProviderWeightMaterialByUinQuery query)
            => ApiRequest.PostAsync<ProviderWeightAssignMaterialDto>(_httpClient, "api/ProviderWeightAssign/GetMaterialByUin", query);

        public Task<ProviderWeightAssignStat> GetProviderWeightAssignStatAsync(GetProviderWeightAssignStatQuery query)
            => ApiRequest.PostAsync<ProviderWeightAssignStat>(_httpClient, "api/ProviderWeightAssign/GetProviderWeightAssignStat", query);
    }
}
