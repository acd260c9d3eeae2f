/*
 * Contract a view model offers to a search mediator. It exposes an alive token, the mediator, the
 * end-of-data flag and a more-data command. It also runs its default flow, checks selection by id
 * and clears its items.
 */
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.Commands;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public interface ISearchableViewModelForMediator
{
    CancellationToken AliveToken { get; }

    ISearchMediator SearchMediator { get; }

    bool ReachedDataEnd { get; }

    IMvxAsyncCommand RequestMoreDataCommand { get; }

    Task DefaultFlowAsync();

    bool HasItemSelected(string id);

    Task ClearItems(CancellationToken cancellationToken);
}
