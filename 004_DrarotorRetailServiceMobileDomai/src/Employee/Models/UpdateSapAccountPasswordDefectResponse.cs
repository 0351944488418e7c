/*
 * Command response returning SapAccountInfo, with the same shape as
 * UpdateSapAccountPasswordResponse.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee.Models
{
    public class UpdateSapAccountPasswordDefectResponse : CommandResponse
    {
        public SapAccountInfo SapAccountInfo { get; set; }
    }
}
