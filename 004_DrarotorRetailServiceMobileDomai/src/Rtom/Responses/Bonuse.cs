namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	/// <summary>
	/// One entry of Bonus.Bonuses (JSON "bonuses").
	/// </summary>
	public class Bonuse
	{
	}
}
