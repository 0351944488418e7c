/*
 * Two gender values; Male is zero, so an unset value reads as Male.
 */
namespace Drarotor.RetailService.Common.Domain
{
    public enum GenderType
    {
        Male = 0,
        Female = 1
    }
}
