namespace RenvaRex.Core.Utilities.Validation.Rules;

/// <summary>
/// Compares the length of a text with a limit; null counts as empty. With trim, white space at
/// either end does not count.
/// </summary>
public class TextLengthValidationRule : ValidationRule<string>
{
    public enum ComparisonOperator
    {
        LessThan,
        LessThanOrEqualTo,
        EqualTo,
        GreaterThanOrEqualTo,
        GreaterThan
    }

    private readonly ComparisonOperator _comparison;
    private readonly int _length;
    private readonly bool _trim;

    public TextLengthValidationRule(ComparisonOperator comparison, int length, string validationMessage, bool trim = false)
        : base(validationMessage)
    {
        _comparison = comparison;
        _length = length;
        _trim = trim;
    }

    public override bool Check(string value)
    {
        var length = (_trim ? value?.Trim() : value)?.Length ?? 0;
        return _comparison switch
        {
            ComparisonOperator.LessThan => length < _length,
            ComparisonOperator.LessThanOrEqualTo => length <= _length,
            ComparisonOperator.EqualTo => length == _length,
            ComparisonOperator.GreaterThanOrEqualTo => length >= _length,
            ComparisonOperator.GreaterThan => length > _length,
            _ => false
        };
    }
}
