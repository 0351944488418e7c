/*
 * Command response carrying one SapAccountInfo of code, login and password.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee.Models
{
    public class GetSapAccountInfoResponse : CommandResponse
    {
        public SapAccountInfo SapAccountInfo { get; set; }
    }
}
