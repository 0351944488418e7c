/*
 * Binds an offer generation reply as a list whose items each nest a body with a name. Reading one
 * name means following Data[i].Body.Name, and any level may be null. Unlike most replies here, it
 * carries no error fields.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
    public class RtomGenerateOfferResponse
    {
        [JsonPropertyName("data")]
        public List<OfferData> Data { get; set; }
    }

    public class Body
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
    }

    public class OfferData
    {
        [JsonPropertyName("body")]
        public Body Body { get; set; }
    }
}
