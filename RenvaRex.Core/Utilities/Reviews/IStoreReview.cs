/*
 * Opens store listing or review pages by app id and requests an in-app review asynchronously.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Reviews;

public interface IStoreReview
{
    void OpenStoreListing(string appId);
    void OpenStoreReviewPage(string appId);

    Task<ReviewStatus> RequestReview(bool testMode);
}
