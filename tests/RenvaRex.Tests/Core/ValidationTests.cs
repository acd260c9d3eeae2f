/*
 * Checks the username, password and email results of ProfileValidator. Each expected message is
 * the Strings text that the case names, or null when the value is valid. The last test builds a
 * ValidatableObject field that gathers the message of every failing rule.
 */
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.Utilities.Validation.Rules;

namespace RenvaRex.Tests.Core;

/// <summary>
/// The field rules of the sign-in, registration, password and profile screens
/// (Utilities/Validation): each failing field reports the message the screen shows.
/// </summary>
public class ValidationTests
{
    private readonly ProfileValidator _validator = new(null);

    /// <summary>
    /// Each failing case trips one rule. "joe" has 3 characters where more than 3 are needed, "john
    /// doe" contains a space, and the long name has 31 characters, one over the limit.
    /// </summary>
    [Theory]
    [InlineData(null, nameof(Strings.UsernameIsRequired))]
    [InlineData("joe", nameof(Strings.UsernameMustBeMoreThanThreeCharacters))]
    [InlineData("john doe", nameof(Strings.UsernameCanOnlyContainsLettersNumbersOrPeriodsYouCanReplaceSpacesWithUnderscore))]
    [InlineData("a_very_long_username_of_31_char", nameof(Strings.UsernameCantExceed30Characters))]
    [InlineData("john_doe.2", null)]
    public void Username_rule(string username, string messageKey)
    {
        var result = _validator.ValidateUsername(username);

        // A result is valid exactly when no message is expected, and a valid result carries a null
        // message.
        Assert.Equal(messageKey == null, result.IsValid);
        Assert.Equal(messageKey == null ? null : Strings.GetString(messageKey), result.Message);
    }

    /// <summary>
    /// "bass1" has a letter and a digit but only 5 characters. "troutbass" lacks a digit, and
    /// "123456" lacks a letter.
    /// </summary>
    [Theory]
    [InlineData("trout7", true)]
    [InlineData("troutbass", false)]
    [InlineData("123456", false)]
    [InlineData("bass1", false)]
    [InlineData(null, false)]
    public void Password_needs_six_characters_with_a_letter_and_a_digit(string password, bool valid)
    {
        Assert.Equal(valid, _validator.ValidatePassword(password).IsValid);
    }

    /// <summary>
    /// A blank string counts as missing. A domain without a dot fails the format check, and so does
    /// a double @. Surrounding spaces are expected to be ignored.
    /// </summary>
    [Theory]
    [InlineData(" ", nameof(Strings.EmailIsRequired))]
    [InlineData("angler@example", nameof(Strings.PleaseEnterAValidEmailAddress))]
    [InlineData("angler@@example.com", nameof(Strings.PleaseEnterAValidEmailAddress))]
    [InlineData(" angler@example.com ", null)]
    public void Email_rule(string email, string messageKey)
    {
        var result = _validator.ValidateEmail(email);

        Assert.Equal(messageKey == null, result.IsValid);
        Assert.Equal(messageKey == null ? null : Strings.GetString(messageKey), result.Message);
    }

    [Fact]
    public void Field_lists_the_message_of_every_failing_rule_until_its_value_passes()
    {
        // The profile screen's user name field.
        var userName = new ValidatableObject<string>()
            .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.UsernameIsRequired))
            .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.GreaterThan, 3, Strings.UsernameMustBeMoreThanThreeCharacters))
            .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo, 30, Strings.UsernameCantExceed30Characters))
            .AddRule(new RegexValidationRule("^[A-Za-z0-9\\._]+\\s*$", Strings.UsernameCanOnlyContainsLettersNumbersOrPeriodsYouCanReplaceSpacesWithUnderscore));

        // "j d" passes the null check and the 30-character limit. It fails the length rule,
        // because 3 characters is not more than 3, and the regex, which allows whitespace only at
        // the end. Its two messages are listed in the order the rules were added.
        userName.Value = "j d";
        Assert.False(userName.Validate());
        Assert.Equal(
            [Strings.UsernameMustBeMoreThanThreeCharacters, Strings.UsernameCanOnlyContainsLettersNumbersOrPeriodsYouCanReplaceSpacesWithUnderscore],
            userName.Errors);

        userName.Value = "john_doe";
        // Validating a passing value clears the earlier messages.
        Assert.True(userName.Validate());
        // IsValid reflects the result of the last Validate call.
        Assert.True(userName.IsValid);
        Assert.Empty(userName.ErrorsPlain);
    }
}
