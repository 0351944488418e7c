/*
 * Maps the reply to setting a discount email: a data object with a title and message, which may
 * also hold a nested error with a title, message, detail and type.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
    public class RtomSetEmailToDiscountResponse : RtomErrorResponse
    {
        [JsonPropertyName("data")]
        public RtomSetEmailToDiscountData Data { get; set; }
    }

    public class RtomSetEmailToDiscountData
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [JsonPropertyName("message")]
        public string Message { get; set; }
        /// <summary>
        /// Null when the JSON has no error object, so check it before reading its fields.
        /// </summary>
        [JsonPropertyName("error")]
        public RtomSetEmailToDiscountError Error { get; set; }
    }

    public class RtomSetEmailToDiscountError
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [JsonPropertyName("message")]
        public string Message { get; set; }
        [JsonPropertyName("detail")]
        public string Detail { get; set; }
        [JsonPropertyName("type")]
        public string Type { get; set; }
    }
}
