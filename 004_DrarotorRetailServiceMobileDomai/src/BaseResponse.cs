/*
 * Success means an empty error dictionary: keys are counted, not messages.
 */
namespace Drarotor.RetailService.Mobile.Domain
{
    public abstract class BaseResponse: BaseError
    {
        public bool IsSuccess
        {
            get
            {
                return Errors.Count == 0;
            }
        }
    }
}
