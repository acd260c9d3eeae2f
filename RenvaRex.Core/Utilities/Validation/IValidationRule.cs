/*
 * Contravariant rule that checks a T value, with settable short and long messages.
 */
namespace RenvaRex.Core.Utilities.Validation;

public interface IValidationRule<in T>
{
    string ValidationMessage { get; set; }
    string LongValidationMessage { get; set; }
    bool Check(T value);
}
