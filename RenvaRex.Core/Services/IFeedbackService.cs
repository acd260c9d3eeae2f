/*
 * Sends one Feedback object asynchronously, taking a cancellation token.
 */
using RenvaRex.Core.Models.Help;

namespace RenvaRex.Core.Services;

public interface IFeedbackService
{
    Task SendFeedbackAsync(Feedback feedback, CancellationToken cancellationToken);
}
