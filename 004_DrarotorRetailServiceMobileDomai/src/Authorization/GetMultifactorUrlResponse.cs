/*
 * Command response that additionally carries a single URL string.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class GetMultifactorUrlResponse : CommandResponse
    {
        public string Url { get; set; }
    }
}
