/*
 * A search component for view model T and arguments W. T is contravariant, so a component built
 * for a base view model also accepts derived ones. Only SearchDelayed returns void and takes a
 * callback.
 */
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Components;

public interface ISearchViewModelComponentBase<in T, W> where W : SearchArgs
{
    void Initialize(T viewModel);

    Task ClearAsync(CancellationToken cancellationToken);

    void SearchDelayed(
        W args,
        Func<CancellationToken, string, Task> callback,
        CancellationToken cancellationToken);

    Task SearchNow(W args, CancellationToken cancellationToken);
    Task RequestMoreData(CancellationToken cancellationToken);
}
