/*
 * Command response carrying one SapAccountInfo, shaped like GetSapAccountInfoResponse.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee.Models
{
    public class GetSapAccountInfoDefectResponse : CommandResponse
    {
        public SapAccountInfo SapAccountInfo { get; set; }
    }
}
