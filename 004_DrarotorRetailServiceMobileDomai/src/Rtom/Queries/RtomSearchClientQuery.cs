/*
 * Searches clients by one free-text search string.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Queries
{
    public class RtomSearchClientQuery : BaseRequest
    {
        public string SearchString { get; set; }
    }
}
