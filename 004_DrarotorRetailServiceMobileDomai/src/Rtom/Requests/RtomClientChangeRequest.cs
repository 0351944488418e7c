/*
 * JSON body for a client change: client id, POS code and action type, plus a data object holding
 * the act list, all sent under snake_case or short wire names through System.Text.Json attributes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomClientChangeRequest
    {
        [JsonPropertyName("client_id")]
        public string ClientId { get; set; }

        [JsonPropertyName("pos_code")]
        public string PosCode { get; set; }

        [JsonPropertyName("action_type")]
        public string ActionType { get; set; }

        [JsonPropertyName("data")]
        public RtomClientChangeData Data { get; set; }
    }

    public class RtomClientChangeData
    {
        [JsonPropertyName("act")]
        public List<string> Act { get; set; }
    }
}
