/*
 * Given an employee id, the handler returns a read-only list of EmployeeAuthorization records.
 */
using MediatR;
using System.Collections.Generic;

namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class GetEmployeeAuthorizationsByIdQuery : IRequest<IReadOnlyList<EmployeeAuthorization>>
    {
        public int EmployeeId { get; set; }
    }
}
