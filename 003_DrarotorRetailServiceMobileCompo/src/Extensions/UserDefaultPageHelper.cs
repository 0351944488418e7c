/*
 * Returns an empty string as the default page name.
 */
namespace Drarotor.RetailService.Mobile.Components.Extensions;
public static class UserDefaultPageHelper
{
    public static string GetDefaultPage() => string.Empty;
}
