/*
 * JSON body that identifies a client by lead id, sent as lead_id.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomClientIdentifyRequest
    {
        [JsonPropertyName("lead_id")]
        public string LeadId { get; set; }
    }
}
