/*
 * Has the same position field as GetHomeInfoQuery but implements no MediatR interface.
 */
namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class GetHomeItemQuery : BaseRequest
    {
        public string EmployeePosition { get; set; }
    }
}
