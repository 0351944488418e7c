/*
 * Wraps a code as a string, unlike CheckCodeQuery, whose Code is an int.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public class CheckCode
    {
        public string Code { get; set; }
    }
}
