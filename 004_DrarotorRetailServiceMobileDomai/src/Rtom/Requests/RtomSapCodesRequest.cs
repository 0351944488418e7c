/*
 * JSON body sending an array of SAP codes under sap_codes.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomSapCodesRequest
    {
        [JsonPropertyName("sap_codes")]
        public string[] SapCodes { get; set; }
    }
}
