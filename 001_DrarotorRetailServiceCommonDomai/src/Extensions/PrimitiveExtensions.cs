/*
 * Formatting helpers for money, dates and zero values; every formatting method here uses the
 * current culture.
 */
namespace Drarotor.RetailService.Common.Domain.Extensions
{
    using System;

    public static class PrimitiveExtensions
    {
        /// <summary>
        /// Builds the format string "{0:N2}" by default. For example, 1234.5 gives "1,234.50" under
        /// an English culture; the separators follow the current culture.
        /// </summary>
        public static string ToMoney(this decimal value, int decimalPlaces = 2)
        {
            return string.Format($"{{0:N{decimalPlaces}}}", value);
        }

        public static string ToDateString(this DateTime value)
        {
            return value.ToString(Constants.DateFormat);
        }

        public static string ToDateTimeString(this DateTime value)
        {
            return value.ToString(Constants.DateTimeFormat);
        }

        public static string ToShortDateTimeString(this DateTime value)
        {
            return value.ToString("dd.MM HH:mm");
        }

        public static string ToShortDateFormatString(this DateTime value)
        {
            // No leading zeros and a two-digit year, unlike ToDateString.
            return value.ToString("d.M.yy");
        }

        public static string ToMonthString(this DateTime value)
        {
            // The month name is taken from the current culture.
            return value.ToString("MMMM yyyy");
        }

        public static string ToMoney(this int value)
        {
            return string.Format("{0:N0}", value);
        }

        /// <summary>
        /// Decimal equality ignores scale, so both 0 and 0.00 return null.
        /// </summary>
        public static decimal? NullIfZero(this decimal value)
        {
            return value == decimal.Zero ? null : value;
        }
    }
}
