/*
 * A landing screen component for global search. It has the same Items, LoadDataAsync and three
 * selection events as the landing list component. It adds async commands for the current location,
 * favorites and my waypoints.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public interface IGlobalSearchLandingViewModelComponent
{
    IMvxAsyncCommand CurrentLocationCommand { get; }
    IMvxAsyncCommand ShowFavoritesCommand { get; }
    IMvxAsyncCommand ShowMyWaypointsCommand { get; }

    event AsyncEventHandler<GlobalSearchTermSelectedEventArgs> OnTermSelected;
    event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnItemSelected;
    event AsyncEventHandler<GlobalSearchItemSelectedEventArgs> OnShowDetailsSelected;
    FAObservableCollection<IListItem> Items { get; }

    Task LoadDataAsync(CancellationToken cancellationToken);
}
