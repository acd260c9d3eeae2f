namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Phone number formatting, validation and parsing.
    /// </summary>
    public interface IPhoneNumberService
    {
        /// <summary>
        /// The number in E.164 form, or null when it does not parse.
        /// </summary>
        string AsE164(string countryAbbreviation, string number);

        bool IsValid(string countryAbbreviation, string number);

        /// <summary>
        /// Parses with the device's country as the default region.
        /// </summary>
        (string? countryAbbreviation, string callCode, string number)? Parse(string? fullphoneNumber);

        (string? countryAbbreviation, string callCode, string number)? Parse(string? countryAbbreviation, string? fullphoneNumber);
    }
}
