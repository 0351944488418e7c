/*
 * Store and employee codes shared by the request types that derive from it.
 */
namespace Drarotor.RetailService.Mobile.Domain
{
    public class BaseRequest
    {
        public string StoreConsCode { get; set; }
        public string EmployeeCode { get; set; }
    }
}
