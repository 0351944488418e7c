/*
 * JSON shapes for a certificate check reply, bound by System.Text.Json through the lower camel
 * names in the attributes. A reply holds a list of items, a hasNext flag and a message; each item
 * holds its own attrs list and status data. Dates such as validFrom and expiredAt stay strings and
 * are not parsed.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.VaccinationChecker
{
    public class VaccinationCheckerCertResponse
    {
        /// <summary>
        /// Null, not empty, when the JSON has no items property.
        /// </summary>
        [JsonPropertyName("items")]
        public List<VaccinationCheckerItem> Items { get; set; }

        [JsonPropertyName("hasNext")]
        public bool HasNext { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }

    public class VaccinationCheckerAttr
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("entitle")]
        public string Entitle { get; set; }

        [JsonPropertyName("envalue")]
        public string Envalue { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }

        /// <summary>
        /// A missing order leaves 0, the same as an explicit 0.
        /// </summary>
        [JsonPropertyName("order")]
        public int Order { get; set; }

    }

    public class VaccinationCheckerItem
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("unrz")]
        public string Unrz { get; set; }

        [JsonPropertyName("unrzFull")]
        public string UnrzFull { get; set; }

        [JsonPropertyName("attrs")]
        public List<VaccinationCheckerAttr> Attrs { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("entitle")]
        public string Entitle { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("order")]
        public int Order { get; set; }

        /// <summary>
        /// Missing booleans here and below read as false.
        /// </summary>
        [JsonPropertyName("isBeforeValidFrom")]
        public bool IsBeforeValidFrom { get; set; }

        [JsonPropertyName("validFrom")]
        public string ValidFrom { get; set; }

        /// <summary>
        /// ExpiredAt and UnrzFull have the same names and string type as the properties of
        /// VaccinationCheckerCert.
        /// </summary>
        [JsonPropertyName("expiredAt")]
        public string ExpiredAt { get; set; }

        [JsonPropertyName("serviceUnavailable")]
        public bool ServiceUnavailable { get; set; }
    }
}
