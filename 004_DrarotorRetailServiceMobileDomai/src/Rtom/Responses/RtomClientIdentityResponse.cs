/*
 * Error-only reply that adds no fields to the inherited error and code.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Responses
{
	public class RtomClientIdentityResponse: RtomErrorResponse
	{
	}
}
