/*
 * Binds a promocode reply: the inherited error fields plus a list of ClientPromocode items nested
 * one level down, under data.promocodes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomClientPromocodeResponse: RtomErrorResponse
	{
		[JsonPropertyName("data")] 
		public ClientPromocodeData Data { get; set; }
	}
	
	public class ClientPromocodeData
	{
		[JsonPropertyName("promocodes")] 
		public IList<ClientPromocode> Promocodes { get; set; }
	}
}
