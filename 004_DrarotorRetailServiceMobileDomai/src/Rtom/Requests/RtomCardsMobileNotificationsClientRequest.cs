/*
 * JSON body for the notification switches; its wire names are camelCase, smsNotificationsEnabled
 * and emailNotificationsEnabled, unlike the snake_case client bodies.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class RtomCardsMobileNotificationsClientRequest
    {
        [JsonPropertyName("smsNotificationsEnabled")]
        public bool SmsNotificationsEnabled { get; set; }  
        
        [JsonPropertyName("emailNotificationsEnabled")]
        public bool EmailNotificationsEnabled { get; set; }   
    }
}
