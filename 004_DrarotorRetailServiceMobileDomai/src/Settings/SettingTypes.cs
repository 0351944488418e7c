/*
 * One setting kind, MainInfo, with value 1.
 */
namespace Drarotor.RetailService.Mobile.Domain.Settings
{
    public enum SettingTypes
    {
        MainInfo = 1
    }
}
