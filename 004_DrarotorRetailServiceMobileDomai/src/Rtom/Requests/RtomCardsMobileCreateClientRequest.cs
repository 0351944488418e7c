/*
 * JSON body for creating a client, where System.Text.Json attributes map each property to a
 * snake_case name. Unlike the client commands, birth date and gender are plain strings here, so
 * their text format is whatever the caller writes.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomCardsMobileCreateClientRequest
    {
        [JsonPropertyName("last_name")]
        public string LastName { get; set; }
        
        [JsonPropertyName("first_name")]
        public string FirstName { get; set; }
        
        [JsonPropertyName("middle_name")]
        public string MiddleName { get; set; }
        
        [JsonPropertyName("birth_date")]
        public string BirthDate { get; set; }
        
        [JsonPropertyName("gender")]
        public string Gender { get; set; }
        
        [JsonPropertyName("city_name")]
        public string CityName { get; set; }
        
        [JsonPropertyName("email")]
        public string Email { get; set; }
        
        [JsonPropertyName("mobile_phone")]
        public string MobilePhone { get; set; }   
        
        /// <summary>
        /// Sent as friend; this field exists only in the create body, not in the edit body.
        /// </summary>
        [JsonPropertyName("friend")]
        public string Friend { get; set; }
    }
}
