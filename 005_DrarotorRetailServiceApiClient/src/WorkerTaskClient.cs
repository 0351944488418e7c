/*
 * Wraps the worker task routes: each method posts its command or query as the body to a route
 * under api/WorkerTask through ApiRequest.PostAsync on the HttpClient given to the constructor,
 * and returns that task unawaited.
 */
using Drarotor.RetailService.Mobile.Domain.WorkerTask;

namespace Drarotor.RetailService.Api.Client
{
    public class WorkerTaskClient
    {
        private readonly HttpClient _httpClient;

        public WorkerTaskClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Completing a task answers with the same WorkerTaskInfo type that GetTaskInfoAsync
        /// returns, not with a CommandResponse.
        /// </summary>
        public Task<WorkerTaskInfo> CompleteTaskAsync(CompleteWorkerTaskCommand command)
            => ApiRequest.PostAsync<WorkerTaskInfo>(_httpClient, "api/WorkerTask/CompleteTask", command);

        public Task<WorkerTaskDto> GetTaskAsync(GetWorkerTaskQuery query)
            => ApiRequest.PostAsync<WorkerTaskDto>(_httpClient, "api/WorkerTask/GetTask", query);

        public Task<WorkerTaskInfo> GetTaskInfoAsync(GetWorkerTaskInfoQuery query)
            => ApiRequest.PostAsync<WorkerTaskInfo>(_httpClient, "api/WorkerTask/GetTaskInfo", query);

        public Task<WorkerTaskItems> GetTasksAsync(GetWorkerTasksQuery query)
            => ApiRequest.PostAsync<WorkerTaskItems>(_httpClient, "api/WorkerTask/GetTasks", query);
    }
}
