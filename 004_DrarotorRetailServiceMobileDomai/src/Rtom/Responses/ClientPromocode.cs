namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	/// <summary>
	/// One promo code of a client (JSON "promocodes").
	/// </summary>
	public class ClientPromocode
	{
	}
}
