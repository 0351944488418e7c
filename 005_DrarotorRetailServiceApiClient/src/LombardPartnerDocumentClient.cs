/*
 * Manages partner documents: add, delete, replace, list and send to SAP. Each method posts its
 * argument to the route of the same name and reads the 2xx body. The four commands return
 * CommandResponse, and GetListAsync returns PartnerFileResponse.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.LombardPartnerDocuments.Models;

namespace Drarotor.RetailService.Api.Client
{
    public class LombardPartnerDocumentClient
    {
        private readonly HttpClient _httpClient;

        public LombardPartnerDocumentClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// If the command's type has a public property typed FileParameter, the body goes as
        /// multipart/form-data with one field per property; otherwise it goes as JSON.
        /// </summary>
        public Task<CommandResponse> AddDocumentsAsync(AddPartnerDocumentCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/LombardPartnerDocument/AddDocuments", command);

        public Task<CommandResponse> DeleteDocumentAsync(DeletePartnerDocumentCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/LombardPartnerDocument/DeleteDocument", command);

        public Task<PartnerFileResponse> GetListAsync(GetPartnerDocumentsQuery query)
            => ApiRequest.PostAsync<PartnerFileResponse>(_httpClient, "api/LombardPartnerDocument/GetList", query);

        public Task<CommandResponse> ReplaceDocumentAsync(ReplacePartnerDocumentCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/LombardPartnerDocument/ReplaceDocument", command);

        public Task<CommandResponse> SendToSapDocumentAsync(SendToSapPartnerDocumentCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/LombardPartnerDocument/SendToSapDocument", command);
    }
}
