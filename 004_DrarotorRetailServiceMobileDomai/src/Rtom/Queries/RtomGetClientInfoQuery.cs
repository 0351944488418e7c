/*
 * Asks for client info, carrying ClientId, ClientPhone and LeadId together.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Queries
{
    public class RtomGetClientInfoQuery : BaseRequest
    {
        public string ClientId { get; set; }
        public string ClientPhone { get; set; }  
        public string LeadId { get; set; }
    }
}
