/*
 * JSON body for editing a client, with the same snake_case names as the create body but no friend
 * field; the attribute sets the wire name, so renaming a C# property leaves it unchanged.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomCardsMobileEditClientRequest
    {
        [JsonPropertyName("last_name")]
        public string LastName { get; set; }
        
        [JsonPropertyName("first_name")]
        public string FirstName { get; set; }
        
        [JsonPropertyName("middle_name")]
        public string MiddleName { get; set; }
        
        /// <summary>
        /// Birth date goes out as a string in whatever format the caller produced.
        /// </summary>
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
    }
}
