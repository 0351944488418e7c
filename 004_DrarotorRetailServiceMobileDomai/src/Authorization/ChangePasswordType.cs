/*
 * Change is 1 and Reset is 2, so the default 0 matches neither.
 */
namespace Drarotor.RetailService.Mobile.Domain.Authorization
{
    public enum ChangePasswordType
    {
        Change = 1,
        Reset = 2
    }
}
