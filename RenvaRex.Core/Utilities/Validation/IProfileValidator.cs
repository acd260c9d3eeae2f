using System;

namespace RenvaRex.Core.Utilities.Validation
{
    /// <summary>
    /// Checks the fields of a profile or sign-up form; each result carries the message to show.
    /// </summary>
    public interface IProfileValidator
    {
        ValidationResult ValidateFirstName(string firstName);

        ValidationResult ValidateLastName(string lastName);

        ValidationResult ValidateUsername(string username);

        PasswordValidationResult ValidatePassword(string password);

        ValidationResult ValidateOldPassword(string oldPassword);

        ValidationResult ValidateNewPasswordConfirmation(string newPasswordConfirmation, string newPassword);

        ValidationResult ValidateEmail(string email);

        ValidationResult ValidatePhone(string countryAbbreviation, string countryAndCode, string phone);

        ValidationResult ValidateCountryAndCode(string countryAndCode);

        ValidationResult ValidateBirthDate(DateTime birthdate);
    }
}
