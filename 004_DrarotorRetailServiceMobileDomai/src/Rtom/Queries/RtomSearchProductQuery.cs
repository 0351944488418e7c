/*
 * Searches products by text, carrying the ClientId the search is made for.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Queries
{
    public class RtomSearchProductQuery : BaseRequest
    {
        public string SearchString { get; set; }
        
        public string ClientId { get; set; }
    }
}
