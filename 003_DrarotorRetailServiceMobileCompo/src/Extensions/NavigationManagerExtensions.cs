/*
 * Reads a typed value from the current page's query string.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;

namespace Drarotor.RetailService.Mobile.Components.Extensions;

public static class NavigationManagerExtensions
{
    public static bool TryGetQueryString<T>(
        this NavigationManager navManager,
        string key,
        out T value)
    {
        var uri = navManager.ToAbsoluteUri(navManager.Uri);

        // Only int, string and decimal are handled; another T, a missing key or a failed parse
        // returns false with value set to default.
        if (QueryHelpers.ParseQuery(uri.Query).TryGetValue(key, out var valueFromQueryString))
        {
            if (typeof(T) == typeof(int) && int.TryParse(valueFromQueryString, out var valueAsInt))
            {
                value = (T)(object)valueAsInt;
                return true;
            }

            if (typeof(T) == typeof(string))
            {
                value = (T)(object)valueFromQueryString.ToString();
                return true;
            }

            // decimal.TryParse uses the current culture, so whether "1.5" parses depends on that
            // culture's decimal separator.
            if (typeof(T) == typeof(decimal) && decimal.TryParse(valueFromQueryString, out var valueAsDecimal))
            {
                value = (T)(object)valueAsDecimal;
                return true;
            }
        }

        value = default;
        return false;
    }
}
