/*
 * Binds the single client_id key of a mobile client reply.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomCardsMobileClientIdResponse
	{
		[JsonPropertyName("client_id")]
		public string ClientId { get; set; }
	}

}
