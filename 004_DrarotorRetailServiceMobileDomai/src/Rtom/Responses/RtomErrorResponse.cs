/*
 * Base for the Rtom replies that bind an error object and an integer code. A missing code
 * deserializes as 0.
 */
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomErrorResponse
    {
	    #region Properties

		[JsonPropertyName("error")]
		public Error Error { get; set; }

		[JsonPropertyName("code")]
		public int Code { get; set; }

	    #endregion
    }
}
