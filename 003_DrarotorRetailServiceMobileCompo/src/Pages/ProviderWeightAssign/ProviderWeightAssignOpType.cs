/*
 * Steps of the weight assignment flow, with implicit values: EnterUin is 0 and Success is 4.
 */
namespace Drarotor.RetailService.Mobile.Components.Pages.ProviderWeightAssign
{
    public enum ProviderWeightAssignOpType
    {
        EnterUin,

        EnterCode,

        EnterWeight,
        
        ReEnterWeight,

        Success
    }
}
