/*
 * Upload payload that mixes lower-case JSON keys (id, data, fileContent, generateUniqueName) with
 * the upper-case NAME inside data. File content is sent as a string array, and generateUniqueName
 * stays false unless it is set.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerBitrixUploadFileRequest
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("data")]
        public ContactToManagerBitrixUploadFileData Data { get; set; }
        [JsonPropertyName("fileContent")]
        public string[] FileContent { get; set; }

        [JsonPropertyName("generateUniqueName")]
        public bool GenerateUniqueName { get; set; }
    }

    public class ContactToManagerBitrixUploadFileData
    {
        [JsonPropertyName("NAME")]
        public string Name { get; set; }
    }
}
