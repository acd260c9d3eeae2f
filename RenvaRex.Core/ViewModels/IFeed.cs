/*
 * A feed with an alive cancellation token and observable items that can check for an empty list
 * and move itself to the top.
 */
using System.Threading;
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels;

public interface IFeed
{
    CancellationToken AliveToken { get; }
    FAObservableCollection<FAList.IFAItem> Items { get; }
    void CheckEmptyList();
    void MoveFeedToTop();
}
