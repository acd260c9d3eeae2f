/*
 * Follows a view's lifecycle after a cancellable initialize, through appeared, disappeared and
 * destroy calls.
 */
using System.Threading;

namespace RenvaRex.Core.Utilities.Reviews;

public interface IReviewPromptManager
{
    void Initialize(CancellationToken cancellationToken);
    void ViewAppeared();
    void ViewDisappeared();
    void ViewDestroy();
}
