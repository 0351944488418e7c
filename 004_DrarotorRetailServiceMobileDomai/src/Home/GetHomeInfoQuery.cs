/*
 * Takes an employee position string. The MediatR handler returns HomeInfo.
 */
using MediatR;

namespace Drarotor.RetailService.Mobile.Domain.Home
{
    public class GetHomeInfoQuery : BaseRequest, IRequest<HomeInfo>
    {
        public string EmployeePosition { get; set; }
    }
}
