/*
 * Reads a result array of user records. Each record holds only an ID string under the upper-case
 * key ID.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.ContactToManager
{
    public class ContactToManagerBitrixGetUsersResponse
    {
        [JsonPropertyName("result")]
        public ContactToManagerBitrixGetUsersResult[] Result { get; set; }
    }

    public class ContactToManagerBitrixGetUsersResult
    {
        [JsonPropertyName("ID")]
        public string Id { get; set; }
    }
}
