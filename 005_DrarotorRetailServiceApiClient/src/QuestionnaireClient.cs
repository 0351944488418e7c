/*
 * Reads questionnaire configuration, one questionnaire and a paged list, and saves answers.
 * GetConfigAsync builds its body from two strings, while the others post their domain objects as
 * they are.
 */
using Drarotor.RetailService.Mobile.Domain;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Commands;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Models;
using Drarotor.RetailService.Mobile.Domain.Questionnaires.Queries;

namespace Drarotor.RetailService.Api.Client
{
    public class QuestionnaireClient
    {
        private readonly HttpClient _httpClient;

        public QuestionnaireClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// The anonymous body becomes a camelCase JSON object: storeConsCode "S1" and employeeCode
        /// "E2" give {"storeConsCode":"S1","employeeCode":"E2"}, and a null argument is written as
        /// null.
        /// </summary>
        public Task<QuestionnaireConfig> GetConfigAsync(string storeConsCode, string employeeCode)
            => ApiRequest.PostAsync<QuestionnaireConfig>(_httpClient, "api/Questionnaire/GetConfig", new { storeConsCode, employeeCode });

        /// <summary>
        /// The only call with a cancellation token: it covers both sending and reading the body,
        /// and cancelling ends the task with an OperationCanceledException.
        /// </summary>
        public Task<QuestionnaireInfo> GetItemAsync(GetQuestionnaireQuery query, CancellationToken cancellationToken = default)
            => ApiRequest.PostAsync<QuestionnaireInfo>(_httpClient, "api/Questionnaire/GetItem", query, cancellationToken);

        public Task<PaginatedQuestionnaireItems> GetListAsync(GetListQuestionnairesQuery query)
            => ApiRequest.PostAsync<PaginatedQuestionnaireItems>(_httpClient, "api/Questionnaire/GetList", query);

        public Task<CommandResponse> SaveAnswersAsync(SaveQuestionnaireAnswersCommand command)
            => ApiRequest.PostAsync<CommandResponse>(_httpClient, "api/Questionnaire/SaveAnswers", command);
    }
}
