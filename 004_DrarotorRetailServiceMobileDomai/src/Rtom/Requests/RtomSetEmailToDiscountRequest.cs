/*
 * JSON body that sets an email for a discount, sent with a POS code and a source.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomSetEmailToDiscountRequest
    {
        [JsonPropertyName("email")]
        public string Email { get; set; }
        /// <summary>
        /// An int rather than a bool, so it serializes as a number, not as true or false.
        /// </summary>
        [JsonPropertyName("do_not_use_email")]
        public int DoNotUseEmail { get; set; }
        [JsonPropertyName("pos_code")]
        public string PosCode { get; set; }
        [JsonPropertyName("source")]
        public string Source { get; set; }
    }
}
