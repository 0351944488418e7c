/*
 * Deserializes the nested lower-case JSON result.task.id into three small types. The task id
 * arrives as a string, and a missing level leaves that property null.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerBitrixCreateTaskResponse
    {
        [JsonPropertyName("result")]
        public Result Result { get; set; }
    }

    public class Result
    {
        [JsonPropertyName("task")]
        public ResultTask Task { get; set; }
    }

    public class ResultTask
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
    }
}
