/*
 * Binds a purchase reply: the inherited error fields plus data.reserve_id, kept as a string.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
    public class RtomPurchaseResponse : RtomErrorResponse
    {
        [JsonPropertyName("data")]
        public RtomPurchaseData Data { get; set; }
    }

    public class RtomPurchaseData
    {
        [JsonPropertyName("reserve_id")]
        public string ReserveId { get; set; }
    }

}
