/*
 * Empty subclass of BaseRequest, told apart only by its type.
 */
namespace Drarotor.RetailService.Mobile.Domain.Employee
{
    public class GetSapAccountInfoRequest : BaseRequest
    {

    }
}
