/*
 * Adds no members, so everything it sends comes from BaseRequest.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class BlockEmployeeCommand : BaseRequest
    {
       
    }
}
