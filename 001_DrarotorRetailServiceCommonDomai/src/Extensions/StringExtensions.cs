/*
 * String helpers for normalising and formatting phone numbers, shortening text and person names,
 * camel-casing and zero-padding codes. GetNormalizePhone relies on PhoneNumberHelper for its
 * length check.
 */
namespace Drarotor.RetailService.Common.Domain.Extensions
{
    using System;
    using System.Linq;
    using Helpers;

    public static class StringExtensions
    {
        /// <summary>
        /// Traced: "+7 (912) 345-67-89" becomes "79123456789", which passes the length check and
        /// loses its 7, giving "9123456789". Null is returned for blank or invalid input.
        /// </summary>
        public static string GetNormalizePhone(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // char.IsNumber also accepts numeric characters outside 0-9.
            var result = new string(value.Where(char.IsNumber).ToArray());

            if (!PhoneNumberHelper.IsValidMobilePhone(result))
            {
                return null;
            }

            if (result.StartsWith("7") || result.StartsWith("8"))
            {
                result = result.Remove(0, 1);
            }

            // Needed because a valid 10-digit number starting with 7 or 8 loses its first digit
            // above and ends up with 9 digits, so it is rejected here.
            if (result.Length != 10)
            {
                return null;
            }

            return result;
        }

        public static string ToCamelCase(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            // Only the first character is lowercased, using the current culture; for example,
            // "HelloWorld" becomes "helloWorld".
            return value[0].ToString().ToLower() + value.Substring(1);
        }

        /// <summary>
        /// When the input is not blank and fails a check, the stripped digits are returned rather
        /// than the original text.
        /// </summary>
        public static string FormatPhone(this string phoneString)
        {
            string pattern = "+7 (###) ###-##-##";

            if (string.IsNullOrWhiteSpace(phoneString))
            {
                return phoneString;
            }

            var phoneNumber = new string(phoneString.Where(char.IsNumber).ToArray());
            if (phoneNumber.StartsWith("7") || phoneNumber.StartsWith("8"))
            {
                phoneNumber = phoneNumber.Remove(0, 1);
            }

            if (phoneNumber.Length != 10)
            {
                return phoneNumber;
            }

            if (!long.TryParse(phoneNumber, out long value))
            {
                return phoneNumber;
            }

            // In a custom numeric format only # consumes digits, so "+7 (" is literal;
            // "9123456789" gives "+7 (912) 345-67-89".
            return value.ToString(pattern);
        }

        public static string ToShortText(this string text, int length)
        {
            // A text exactly length characters long is left as is. A longer one becomes length + 3
            // characters because of the dots, and null passes through unchanged.
            if (text?.Length > length)
            {
                text = text.Substring(0, length);
                text += "...";
            }

            return text;
        }

        public static string GetShortNameOfPerson(this string fullName)
        {
            // Null input comes back as an empty string, because the default branch returns
            // fullName after this assignment.
            fullName ??= string.Empty;
            string[] splitName = fullName.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (splitName.Length)
            {
                case 2:
                    return $"{splitName[0]} {splitName[1][0]}.";
                case > 2:
                    // For example, "Surname Given Middle" gives "Surname G. M."; any words after
                    // the third are dropped.
                    return $"{splitName[0]} {splitName[1][0]}. {splitName[2][0]}.";
                default:
                    return fullName;
            }
        }

        public static string GetFullSapCode(this string sapCode)
        {
            // For example, "12345" becomes thirteen zeros followed by 12345. Codes of 18 or more
            // characters are returned unchanged.
            return sapCode.PadLeft(18, '0');
        }
    }
}
