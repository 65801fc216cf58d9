using System;
using System.Net.Mail;

namespace BookingOptions
{
    /// <summary>
    /// Checks a mail address as entered, e.g. "user@domain" or "Display Name &lt;user@domain&gt;".
    /// </summary>
    public static class AddressValidator
    {
        public static bool IsValidAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return false;
            }
            try
            {
                new MailAddress(address);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
