/*
 * Sends a list of email addresses under the JSON key EMAIL.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerBitrixGetUsersRequest
    {
        [JsonPropertyName("EMAIL")]
        public string[] Emails { get; set; }
    }
}
