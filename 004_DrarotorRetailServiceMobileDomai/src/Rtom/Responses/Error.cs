namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	/// <summary>
	/// The service's error (JSON "error" of RtomErrorResponse).
	/// </summary>
	public class Error
	{
	}
}
