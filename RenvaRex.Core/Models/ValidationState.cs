/*
 * Validation outcome; NotEvaluated is 0, so it is the default value.
 */
namespace RenvaRex.Core.Models
{
    public enum ValidationState
    {
        NotEvaluated,
        Valid,
        Invalid
    }
}
