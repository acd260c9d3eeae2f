/*
 * Checks profile form fields one at a time. Most methods return a ValidationResult that starts
 * valid and becomes invalid with a localized message at the first failed check. Password
 * validation returns separate flags for each requirement, and the phone check asks the phone
 * number service.
 */
using System;
using System.Text.RegularExpressions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Validation
{
    public class ProfileValidator : IProfileValidator
    {
        readonly IPhoneNumberService _numberService;

        public ProfileValidator(IPhoneNumberService numberService)
        {
            _numberService = numberService;
        }

        public ValidationResult ValidateFirstName(string firstName)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(firstName))
            {
                result.IsValid = false;
                result.Message = Strings.FirstNameIsRequired;
            }

            return result;
        }

        public ValidationResult ValidateLastName(string lastName)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(lastName))
            {
                result.IsValid = false;
                result.Message = Strings.LastNameIsRequired;
            }

            return result;
        }

        /// <summary>
        /// Checks run in order, so the first failure sets the message: "abc" fails the length check
        /// before the character check, "ab cd" fails the characters, and a name of 31 allowed
        /// characters fails the 30-character limit. The pattern allows trailing whitespace, and
        /// that whitespace counts toward the length.
        /// </summary>
        public ValidationResult ValidateUsername(string username)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(username))
            {
                result.IsValid = false;
                result.Message = Strings.UsernameIsRequired;
            }
            else if (username.Length <= 3)
            {
                result.IsValid = false;
                result.Message = Strings.UsernameMustBeMoreThanThreeCharacters;
            }
            else if (!Regex.IsMatch(username, @"^[A-Za-z0-9\._]+\s*$"))
            {
                result.IsValid = false;
                result.Message = Strings.UsernameCanOnlyContainsLettersNumbersOrPeriodsYouCanReplaceSpacesWithUnderscore;
            }
            else if (username.Length > 30)
            {
                result.IsValid = false;
                result.Message = Strings.UsernameCantExceed30Characters;
            }

            return result;
        }

        public PasswordValidationResult ValidatePassword(string password)
        {
            // A null password is treated as empty, so it returns all three flags false instead of
            // throwing.
            password ??= string.Empty;

            var passwordValidationResult = new PasswordValidationResult()
            {
                IncludesNumber = Regex.Matches(password, @"\d").Count > 0,
                IncludesAlphabetic = Regex.Matches(password, @"[a-zA-Z]").Count > 0,
                IsLongEnough = password.Length >= 6
            };

            // Example: "abc12" has a digit and a letter but only 5 characters, so IsValid is false
            // while IncludesNumber and IncludesAlphabetic are true.
            passwordValidationResult.IsValid = passwordValidationResult.IncludesNumber && 
                                                passwordValidationResult.IncludesAlphabetic && 
                                                passwordValidationResult.IsLongEnough;

            return passwordValidationResult;
        }

        public ValidationResult ValidateOldPassword(string oldPassword)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(oldPassword))
            {
                result.IsValid = false;
                result.Message = Strings.OldPasswordIsRequired;
            }

            return result;
        }

        public ValidationResult ValidateNewPasswordConfirmation(string newPasswordConfirmation, string newPassword)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(newPasswordConfirmation))
            {
                result.IsValid = false;
                result.Message = Strings.ConfirmPasswordIsRequired;
            }

            // The mismatch check also runs after an empty confirmation and overwrites its message;
            // an empty confirmation against a non-empty password reports the mismatch, while null
            // against null keeps the required message.
            if (newPasswordConfirmation != newPassword)
            {
                result.IsValid = false;
                result.Message =  Strings.PasswordDoesntMatch;
            }

            return result;
        }

        public ValidationResult ValidateEmail(string email)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(email))
            {
                result.IsValid = false;
                result.Message = Strings.EmailIsRequired;
            }
            else if (!EmailAddressValidator.IsValid(email.Trim()))
            {
                result.IsValid = false;
                result.Message = Strings.PleaseEnterAValidEmailAddress;
            }

            return result;
        }
        
        public ValidationResult ValidatePhone(string countryAbbreviation, string countryAndCode, string phone) 
        {
            var result = new ValidationResult();
            
            // Only checks that countryAndCode is not blank; the number itself is checked with
            // countryAbbreviation.
            if (string.IsNullOrWhiteSpace(phone)) {
                result.IsValid = false;
                result.Message = Strings.PhoneNumberIsRequired;
            } else if (string.IsNullOrWhiteSpace(countryAndCode)) {
                result.IsValid = false;
                result.Message = Strings.AreaCodeIsRequired;
            } else if (!_numberService.IsValid(countryAbbreviation, phone)) {
                result.IsValid = false;
                result.Message = Strings.NumberIsNotValid;
            }

            return result;
        }

        public ValidationResult ValidateCountryAndCode(string countryAndCode)
        {
            var result = new ValidationResult();

            if (string.IsNullOrWhiteSpace(countryAndCode))
            {
                result.IsValid = false;
                result.Message = Strings.AreaCodeIsRequired;
            }

            return result;
        }

        public ValidationResult ValidateBirthDate(DateTime birthdate)
        {
            var result = new ValidationResult();

            // Uses the local time of day, so a birthdate at midnight on the 13th anniversary is
            // earlier than this value and passes.
            var thirteenYearsAgo = DateTime.Now.AddYears(-13);

            if (birthdate > thirteenYearsAgo)
            {
                result.IsValid = false;
                result.Message = Strings.AtLeast13YearsOld;
            }

            return result;
        }
    }
}
