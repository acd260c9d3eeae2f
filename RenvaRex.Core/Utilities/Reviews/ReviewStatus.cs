/*
 * Outcomes of a review request, including user cancellation, network error and unknown.
 */
namespace RenvaRex.Core.Utilities.Reviews;

public enum ReviewStatus
{
    Succeeded,
    Error,
    CanceledByUser,
    NetworkError,
    Unknown,
}
