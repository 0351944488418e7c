/*
 * Build kinds numbered 1 to 3, leaving 0 unassigned.
 */
namespace Drarotor.RetailService.Mobile.Domain
{
    public enum BuildTypeEnum
    {
        Debug = 1,
        PredRelease = 2,
        Release = 3
    }
}
