/*
 * Command response whose only addition is a SapAccountInfo.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee.Models
{
    public class UpdateSapAccountPasswordResponse : CommandResponse
    {
        public SapAccountInfo SapAccountInfo { get; set; }
    }
}
