/*
 * Carries a single settable IsValid flag.
 */
namespace RenvaRex.Core.Utilities.Validation;

public interface IValidity
{
    bool IsValid { get; set; }
}
