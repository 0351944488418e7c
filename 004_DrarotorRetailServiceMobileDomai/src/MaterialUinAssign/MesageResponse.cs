/*
 * JSON shapes for a reply whose "message" and "data" fields map to the two properties; "data"
 * carries only "matnr", exposed as SapCode.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    public class MaterialSapResponse
    {
        [JsonPropertyName("message")]
        public MaterialSapMessageResponse Message { get; set; }

        [JsonPropertyName("data")] 
        public MaterialSapdataResponse Data { get; set; }
    }
    
    public class MaterialSapdataResponse
    {
        [JsonPropertyName("matnr")] 
        public string SapCode { get; set; }
    }
}
