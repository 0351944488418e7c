/*
 * Reads result.ID as an int, whereas the task-creation response reads its id as a string.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerBitrixUploadFileResponse
    {
        [JsonPropertyName("result")]
        public ContactToManagerBitrixUploadFileResult Result { get; set; }
    }

    public class ContactToManagerBitrixUploadFileResult
    {
        [JsonPropertyName("ID")]
        public int Id { get; set; }
    }
}
