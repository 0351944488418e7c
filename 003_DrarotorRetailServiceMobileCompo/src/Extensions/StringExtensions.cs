/*
 * Provides lenient string parsers that return null for blank or unparsable input, plus
 * camel-casing, SecureString conversion and a plural suffix chooser. The positive flag on the
 * numeric parsers turns a negative result into 0 instead of failing.
 */
using System.Globalization;
using System.Security;

namespace Drarotor.RetailService.Mobile.Components.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Lowercases only the first character, so "ShopCode" becomes "shopCode".
    /// </summary>
    public static string ToCamelCase(this string value) =>
        string.IsNullOrWhiteSpace(value) ? value : value[0].ToString().ToLower() + value[1..];

    public static DateTime? GetDateTime(this string self) =>
        string.IsNullOrWhiteSpace(self) ? null :
        !DateTime.TryParse(self, out var result) ? null :
        result;

    public static int? GetInt(this string self, bool positive = false)
    {
        if (string.IsNullOrWhiteSpace(self))
            return null;

        // Parsing as decimal accepts "12.7", and the cast then truncates toward zero: 12.7 gives
        // 12 and -3.9 gives -3, or 0 when positive is set. A value outside the int range makes the
        // decimal cast throw OverflowException.
        if (!decimal.TryParse(self, out var result))
            return null;

        return positive && result < 0 ? 0 : (int)result;
    }

    private static NumberFormatInfo _numberFormatInfo = new() { NumberDecimalSeparator = "." };
    public static decimal? GetDecimal(this string self, bool positive = false)
    {
        if (string.IsNullOrWhiteSpace(self))
            return null;

        // Commas become periods before parsing, so "1,5" and "1.5" both give 1.5, but "1,234.5"
        // turns into "1.234.5" and fails.
        var isSuccess = decimal.TryParse(self.Replace(",", "."), NumberStyles.Number, _numberFormatInfo, out var result);
        if (!isSuccess)
            return null;

        return positive && result < 0 ? 0 : result;
    }

    public static bool? GetBool(this string self)
    {
        if (string.IsNullOrWhiteSpace(self))
            return null;

        // Comparison ignores case and surrounding spaces; any other non-blank text gives false,
        // not null.
        var _str = self.Trim().ToUpper();
        return _str is "ДА" or "TRUE" or "1" or "+";
    }

    public static long? GetLong(this string self, bool positive = false)
    {
        if (string.IsNullOrWhiteSpace(self))
            return null;

        var isSuccess = long.TryParse(self, out var result);
        if (!isSuccess)
            return null;

        return positive && result < 0 ? 0 : result;
    }

    /// <summary>
    /// Copies the characters one by one; null input gives null.
    /// </summary>
    public static SecureString ToSecureString(this string plainString)
    {
        if (plainString == null)
        {
            return null;
        }

        var secString = new SecureString();
        foreach (var c in plainString.ToCharArray())
        {
            secString.AppendChar(c);
        }

        return secString;
    }

    /// <summary>
    /// Suffix rule: last digit 1 takes one, last digits 2 to 4 take few, and everything else takes
    /// many, while 10 to 20 always take many. For example 21 gives one, 22 gives few and 13 gives
    /// many.
    /// </summary>
    public static string Pluralize(this string str, int number, string one, string few, string many)
    {
        var result = str;
        var isTeen = number >= 10 && number <= 20;

        if (!isTeen && (number % 10) == 1)
        {
            result += one;
        }
        else if (!isTeen &&
            (((number % 10) == 2) ||
            ((number % 10) == 3) ||
            ((number % 10) == 4)))
        {
            result += few;
        }
        else
        {
            result += many;
        }

        return result;
    }
}
