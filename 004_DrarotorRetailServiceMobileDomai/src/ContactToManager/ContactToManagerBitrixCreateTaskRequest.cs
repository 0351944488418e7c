/*
 * Task-creation payload. Its JsonPropertyName attributes fix upper-case wire names such as TITLE
 * and GROUP_ID, so renaming a C# property leaves the JSON unchanged. Files and Auditors are sent
 * as string arrays, while the three ids are plain ints.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerBitrixCreateTaskRequest
    {
        [JsonPropertyName("TITLE")]
        public string Title { get; set; }
        [JsonPropertyName("DESCRIPTION")]
        public string Description { get; set; }
        [JsonPropertyName("RESPONSIBLE_ID")]
        public int ResponsibleId { get; set; }
        [JsonPropertyName("CREATED_BY")]
        public int CreatedBy { get; set; }
        [JsonPropertyName("GROUP_ID")]
        public int GroupId { get; set; }
        [JsonPropertyName("UF_TASK_WEBDAV_FILES")]
        public string[] Files { get; set; }
        [JsonPropertyName("AUDITORS")]
        public string[] Auditors { get; set; }
    }
}
