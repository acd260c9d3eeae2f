using System.Text.RegularExpressions;

namespace RenvaRex.Core.Utilities.Validation
{
    /// <summary>
    /// Checks the form of an email address: one '@', a local part and a domain with at least one
    /// dot, no white space. Whether the address exists is not checked.
    /// </summary>
    public static class EmailAddressValidator
    {
        private static readonly Regex EmailPattern = new Regex(
            @"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)+$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static bool IsValid(string email) => !string.IsNullOrEmpty(email) && EmailPattern.IsMatch(email);
    }
}
