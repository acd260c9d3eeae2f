namespace RenvaRex.Core.Utilities.Validation.Rules;

/// <summary>
/// Fails for null, and for a string that is empty or only white space.
/// </summary>
public class IsNotNullOrEmptyValidationRule<T> : ValidationRule<T>
{
    public IsNotNullOrEmptyValidationRule(string validationMessage)
        : base(validationMessage)
    {
    }

    public override bool Check(T value) => value switch
    {
        null => false,
        string text => !string.IsNullOrWhiteSpace(text),
        _ => true
    };
}
