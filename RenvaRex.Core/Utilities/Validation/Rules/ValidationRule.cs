namespace RenvaRex.Core.Utilities.Validation.Rules;

/// <summary>
/// Base of the validation rules: the short message is shown under the field, the long one names
/// the field so it can stand alone in an alert.
/// </summary>
public abstract class ValidationRule<T> : IValidationRule<T>
{
    protected ValidationRule(string validationMessage)
    {
        ValidationMessage = validationMessage;
        LongValidationMessage = validationMessage;
    }

    public string ValidationMessage { get; set; }

    public string LongValidationMessage { get; set; }

    public abstract bool Check(T value);

    /// <summary>
    /// Sets the long message to "target: message" and returns this rule.
    /// </summary>
    public ValidationRule<T> WithLongValidationMessageForTarget(string target)
    {
        LongValidationMessage = $"{target}: {ValidationMessage}";
        return this;
    }
}
