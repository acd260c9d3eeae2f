namespace RenvaRex.Core.Models
{
    /// <summary>
    /// A contact's phone number as stored and in normalised (E.164) form. Two numbers are equal
    /// when both forms match.
    /// </summary>
    public record PhoneNumber(string Number, string Normalized)
    {
        /// <summary>
        /// The stored number with every non-digit removed, as in "5551234" for "(555) 123-4".
        /// </summary>
        public string OnlyDigits => Number == null ? null : new string(Number.Where(char.IsDigit).ToArray());
    }
}
