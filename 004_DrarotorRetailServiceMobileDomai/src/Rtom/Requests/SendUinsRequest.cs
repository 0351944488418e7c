/*
 * Pairs one SAP code with one UIN.
 */
namespace Drarotor.RetailService.Mobile.Domain.Rtom.Requests
{
    public class SendUinsRequest
    {
        public string SapCode { get; set; }
        public string Uin { get; set; }
    }
}
