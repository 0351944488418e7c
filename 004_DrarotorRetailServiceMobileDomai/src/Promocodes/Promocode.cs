/*
 * Promocode record mapped from snake_case JSON fields by System.Text.Json attributes, so renaming
 * a property does not change its wire name.
 */
using System;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Promocodes
{
    public class Promocode : BaseResponse
    {
        [JsonPropertyName("employe_code")]
        public string EmployeCode { get; set; }

        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("created")]
        public DateTime Created { get; set; }

        [JsonPropertyName("comment")]
        public string Comment { get; set; }

        [JsonPropertyName("is_used")]
        public bool IsUsed { get; set; }

        /// <summary>
        /// These dates stay null when the JSON field is null or absent; Created is not nullable, so
        /// a JSON null there makes deserialization fail.
        /// </summary>
        [JsonPropertyName("expire_date")]
        public DateTime? ExpireDate { get; set; }

        [JsonPropertyName("renew_date")]
        public DateTime? RenewDate { get; set; }

        [JsonPropertyName("used_date")]
        public DateTime? UsedDate { get; set; }
    }
}
