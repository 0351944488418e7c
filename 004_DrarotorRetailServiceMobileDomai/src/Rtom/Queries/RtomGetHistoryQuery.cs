/*
 * Requests the history of the client given by ClientId.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Queries
{
    public class RtomGetHistoryQuery : BaseRequest
    {
        public string ClientId { get; set; }
    }
}
