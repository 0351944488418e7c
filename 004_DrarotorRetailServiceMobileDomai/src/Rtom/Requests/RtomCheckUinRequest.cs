/*
 * JSON body for one UIN check, sending the SAP code, UIN and short shop code under the wire names
 * item, mark and shop.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomCheckUinRequest
    {
        [JsonPropertyName("item")]
        public string SapCode { get; set; }
        [JsonPropertyName("mark")]
        public string Uin { get; set; }
        [JsonPropertyName("shop")]
        public string ShopConsCodeShort { get; set; }
    }
}
