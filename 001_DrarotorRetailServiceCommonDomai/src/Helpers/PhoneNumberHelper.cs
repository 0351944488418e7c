namespace Drarotor.RetailService.Common.Domain.Helpers
{
    /// <summary>
    /// Checks a phone number by length and first character only.
    /// </summary>
    public static class PhoneNumberHelper
    {
        /// <summary>
        /// Accepts any 10 characters, or 11 characters starting with 7 or 8. Digits are not
        /// checked, so GetNormalizePhone strips non-digits before calling this.
        /// </summary>
        public static bool IsValidMobilePhone(this string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return false;
            }

            if (number.Length == 10)
            {
                return true;
            }

            if (number.Length == 11)
            {
                if (number.StartsWith('8') || number.StartsWith('7'))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
