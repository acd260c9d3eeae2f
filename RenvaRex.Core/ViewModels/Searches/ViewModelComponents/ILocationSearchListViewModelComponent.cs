/*
 * Contract for a location search list. Flags hide the current location, favorites, nearby, recent
 * and tags, and items and tags are observable collections. Commands handle tag and item selection,
 * paging, the current location and favorites. Two async events report item selection and
 * current-location selection. Initialize links the list to its host through
 * ILocationSearchViewModelLink.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Searches.Data;
using MvvmCross.Commands;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

public interface ILocationSearchListViewModelComponent
{
    bool HideCurrentLocation { get; set; }

    bool HideFavorites { get; set; }

    bool HideNearby { get; set; }

    bool HideRecent { get; set; }

    /// <summary>
    /// Read-only, unlike the other Hide flags.
    /// </summary>
    bool HideTags { get; }

    FAObservableCollection<IFAItem> Items { get; }

    FAObservableCollection<TagListItem> Tags { get; }

    IMvxAsyncCommand<TagListItem> TagSelectedCommand { get; }

    string SearchTitle { get; }

    string SearchTerm { get; }

    IMvxAsyncCommand RequestMoreDataCommand { get; }

    IMvxAsyncCommand<IFAItem> ItemSelectedCommand { get; }

    /// <summary>
    /// Handlers are AsyncEventHandler, so each one returns a Task.
    /// </summary>
    event AsyncEventHandler<LocationItemEventArgs> OnItemSelected;

    MvxAsyncCommand CurrentLocationCommand { get; }

    MvxAsyncCommand ShowFavoritesCommand { get; }

    Task Initialize(ILocationSearchViewModelLink contentMapView);

    Task QuerySearchAsync(string searchTerm, Func<CancellationToken, string, Task> callback, bool force = default);

    Task ClearSearchAsync();

    IReadonlyEntity GetResult(string id);

    event AsyncEventHandler<EventArgs> OnCurrentLocationSelected;

    Task DidShowAsync();
}
