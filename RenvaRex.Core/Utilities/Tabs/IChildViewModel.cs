/*
 * A child view model that says whether it is embedded and accepts a master cancellation token.
 */
using System.Threading;

namespace RenvaRex.Core.Utilities.Tabs;

public interface IChildViewModel
{
    bool IsEmbeddedViewModel { get; }

    void SetMasterCancellationToken(CancellationToken token);
}
