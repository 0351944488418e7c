/*
 * Copies a string into a new SecureString one character at a time; null gives null, and an empty
 * string gives an empty SecureString.
 */
using System.Security;

namespace Drarotor.RetailService.Mobile.Domain
{
    public static class DomainExtensions
    {
        public static SecureString ToSecureString(this string plainString)
        {
            if (plainString == null)
            {
                return null;
            }

            var secureString = new SecureString();
            foreach (char c in plainString.ToCharArray())
            {
                secureString.AppendChar(c);
            }
            return secureString;
        }
    }
}
