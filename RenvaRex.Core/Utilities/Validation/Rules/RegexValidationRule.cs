using System.Text.RegularExpressions;

namespace RenvaRex.Core.Utilities.Validation.Rules;

/// <summary>
/// Passes when the whole text matches the pattern; null fails.
/// </summary>
public class RegexValidationRule : ValidationRule<string>
{
    private readonly Regex _regex;

    public RegexValidationRule(string pattern, string validationMessage)
        : base(validationMessage)
    {
        _regex = new Regex(pattern, RegexOptions.CultureInvariant);
    }

    public override bool Check(string value) => value != null && _regex.IsMatch(value);
}
