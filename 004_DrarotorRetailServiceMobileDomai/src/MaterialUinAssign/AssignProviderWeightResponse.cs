/*
 * Response adding one flag that signals the entered weight may be incorrect.
 */
namespace Drarotor.RetailService.Mobile.Domain.MaterialUinAssign
{
    public class AssignProviderWeightResponse : BaseResponse
    {
        public bool IsWeightMaybeNotCorrect { get; set; }
    }
}
