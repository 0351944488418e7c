/*
 * Posts a vaccination certificate query to api/VaccinationChecker/GetCert through
 * ApiRequest.PostAsync on the HttpClient given to the constructor and returns the
 * VaccinationCheckerCert task.
 */
using Drarotor.RetailService.Mobile.Domain.VaccinationChecker;

namespace Drarotor.RetailService.Api.Client
{
    public class VaccinationCheckerClient
    {
        private readonly HttpClient _httpClient;

        public VaccinationCheckerClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public Task<VaccinationCheckerCert> GetCertAsync(GetVaccinationCertQuery query)
            => ApiRequest.PostAsync<VaccinationCheckerCert>(_httpClient, "api/VaccinationChecker/GetCert", query);
    }
}
