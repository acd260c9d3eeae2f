/*
 * Holds a validation outcome that starts valid with no message, so validators only set fields when
 * a check fails; the password variant adds one flag per requirement.
 */
namespace RenvaRex.Core.Utilities.Validation
{
    public class ValidationResult
    {
        public string Message { get; set; }
        public bool IsValid { get; set; } = true;
    }

    public class PasswordValidationResult : ValidationResult
    {
        public bool IncludesNumber { get; set; }
        public bool IncludesAlphabetic { get; set; }
        public bool IsLongEnough { get; set; }
    }
}
