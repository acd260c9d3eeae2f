/*
 * Base of the fish species pickers and lists, built on the shared FAList view model. Prepare only
 * stores the parameters; Initialize then finds a location, applies the initial selection, fills
 * Items with the region's common species and may run a first search. Items holds the region's
 * species, SearchItems holds the search component's results, and SelectedItems holds the picked
 * species. SetSelection keeps the IsSelected flags of all three in step. Follow taps go through
 * FollowHelper, and only on success the data loader is told the new status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies.Components;
using RenvaRex.Core.ViewModels.FishSpecies.Utils;

namespace RenvaRex.Core.ViewModels.FishSpecies
{
    /// <summary>
    /// Base of the fish species lists: shows the species most common around the location (or in
    /// one body of water), searches through the search component, and keeps the picked species in
    /// SelectedItems. Prepare must run before Initialize.
    /// </summary>
    public abstract class FishSpeciesBaseListViewModel : FAListViewModel
    {
        /// <summary>
        /// The data loader supplies the region's species and receives follow changes; the builder
        /// turns each species into a list row.
        /// </summary>
        protected readonly IFishSpeciesDataLoader _fishSpeciesDataLoader;
        protected readonly IRecentlyUsedManager _recentlyUsedManager;
        protected readonly IListItemBuilder _listItemBuilder;
        protected readonly ILocationService _locationService;

        /// <summary>
        /// Held from Prepare only until Initialize turns it into SelectedItems; it is not read
        /// afterwards.
        /// </summary>
        private IReadOnlyList<FishSpeciesSummaryModel> _selectedEntities;
        /// <summary>
        /// Set only by Prepare: Initialize runs it as the first search and ReportMissingAsync
        /// passes it on. SearchAsync does not change it.
        /// </summary>
        private string _searchTerm;

        public IFishSpeciesSearchViewModelComponent SearchViewModelComponent { get; }

        public string BodyOfWaterId { get; private set; }
        public Coordinate Location { get; private set; }
        /// <summary>
        /// All three water types start included, and stay that way unless Prepare gets a known
        /// salinity.
        /// </summary>
        public bool IncludeSaltWater { get; private set; } = true;
        public bool IncludeFreshWater { get; private set; } = true;
        public bool IncludeBrackishWater { get; private set; } = true;
        public bool OnlyGamefish { get; private set; }

        public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; }
        public IMvxAsyncCommand ReportMissingCommand { get; }

        protected FishSpeciesBaseListViewModel(
            ICoreServices coreServices,
            IFishSpeciesDataLoader fishSpeciesDataLoader,
            IRecentlyUsedManager recentlyUsedManager,
            IListItemBuilder listItemBuilder,
            IFishSpeciesSearchViewModelComponent fishSpeciesSearchViewModelComponent,
            ILocationService locationService,
            IMvxHelper mvxHelper)
            : base(coreServices, mvxHelper, Mvx.IoCProvider.Resolve<IImpressionTrackerViewModelComponent>())
        {
            _fishSpeciesDataLoader = fishSpeciesDataLoader;
            _recentlyUsedManager = recentlyUsedManager;
            _listItemBuilder = listItemBuilder;
            _locationService = locationService;
            SearchViewModelComponent = fishSpeciesSearchViewModelComponent;

            // The follow command is created with requiresNetworkAccess set, unlike the report
            // command.
            FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(ToggleFollowAsync, requiresNetworkAccess: true);
            ReportMissingCommand = new FAMvxAsyncCommand(ReportMissingAsync);

            // The component is bound in the constructor, so it is ready before Prepare or
            // Initialize call into it.
            SearchViewModelComponent.Initialize(this);
        }

        /// <summary>
        /// Takes the list mode, the place the species are looked up for, the water salinity
        /// (none means every water type), a search to run and the species already picked.
        /// </summary>
        public virtual void Prepare(IFishSpeciesBaseListViewModelParameters parameters)
        {
            // Null parameters keep the current ListMode but clear the body of water, location,
            // search term and selection.
            ListMode = parameters?.ListMode ?? ListMode;
            BodyOfWaterId = parameters?.BodyOfWaterId;
            Location = parameters?.Location;
            _searchTerm = parameters?.SearchTerm;
            _selectedEntities = parameters?.SelectedEntities;

            // A known salinity narrows the list to that water type; none or Unknown keeps all.
            var salinity = parameters?.Salinity ?? default;
            // Example: Brackish leaves only IncludeBrackishWater true and sets the other two to
            // false, while Unknown or the default skips this block and all three stay true.
            if (salinity is BoWSalinityType.FreshWater or BoWSalinityType.SaltWater or BoWSalinityType.Brackish)
            {
                IncludeFreshWater = salinity == BoWSalinityType.FreshWater;
                IncludeSaltWater = salinity == BoWSalinityType.SaltWater;
                IncludeBrackishWater = salinity == BoWSalinityType.Brackish;
            }
        }

        public override async Task Initialize()
        {
            // The base view model is initialized before any loading starts.
            await base.Initialize();

            await ExecuteProtected(async () =>
            {
                // Without a given location the device's position is used; with neither the
                // server answers without a region.
                Location ??= (await _locationService.GetLocationAsync(LocationRequest.Any, AliveToken))?.Coordinates;

                // The selection is applied before the region list is loaded, because
                // LoadCommonInRegionAsync marks each row by looking it up in SelectedItems.
                await SetSelection(_selectedEntities, AliveToken);
                await LoadCommonInRegionAsync(AliveToken);

                // A term given in Prepare is searched only after the region list is in place.
                if (!string.IsNullOrWhiteSpace(_searchTerm))
                {
                    await SearchViewModelComponent.SearchNow(new SearchArgs { SearchTerm = _searchTerm }, AliveToken);
                }
            });
        }

        /// <summary>
        /// Typed searches use the view model's cancellation source, not AliveToken as Initialize
        /// does.
        /// </summary>
        public override Task SearchAsync(string searchText) =>
            SearchViewModelComponent.SearchNow(new SearchArgs { SearchTerm = searchText }, _cancellationTokenSource.Token);

        /// <summary>
        /// The search shares Items with the region's species, so a cleared search lists them again.
        /// </summary>
        public override Task SearchTextCleared() => ExecuteProtected(async () =>
        {
            await SearchViewModelComponent.ClearAsync(_cancellationTokenSource.Token);
            await LoadCommonInRegionAsync(_cancellationTokenSource.Token);
        });

        /// <summary>
        /// Replaces the picked species with the given ones (none clears the selection) and marks
        /// the matching rows of both lists.
        /// </summary>
        public async Task SetSelection(IEnumerable<FishSpeciesSummaryModel> species, CancellationToken cancellationToken)
        {
            // Each picked species is built into a fresh row, and IsSelected is then forced to true
            // on every one of them.
            var selected = (species ?? Enumerable.Empty<FishSpeciesSummaryModel>())
                .Select(s => _listItemBuilder.BuildDataItem(s, ListMode, false, true, FollowCommand, ShowDetailCommand))
                .ToList();
            selected.ForEach(i => i.IsSelected = true);

            await SelectedItems.SwitchToAsync(selected, cancellationToken);

            // SearchItems may be null, and only data rows are checked. Every row is reset, so rows
            // whose species is no longer picked lose their mark.
            foreach (var item in Items.Concat(SearchItems ?? Enumerable.Empty<IFAItem>()).OfType<FAListDataItem>())
            {
                item.IsSelected = selected.Any(s => IsEqual(s, item));
            }

            // HasAnySelectedItems is read from SelectedItems after the switch, so an empty or null
            // input sets it to false.
            HasAnySelectedItems = SelectedItems.Any();
        }

        /// <summary>
        /// Fills Items with the species most common in the region, each marked when it is picked.
        /// </summary>
        protected virtual async Task LoadCommonInRegionAsync(CancellationToken cancellationToken)
        {
            // A single placeholder row replaces the old list while the loader runs.
            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, cancellationToken);

            var species = await _fishSpeciesDataLoader.GetMostCommonInRegion(
                IncludeSaltWater,
                IncludeFreshWater,
                IncludeBrackishWater,
                OnlyGamefish,
                Location,
                !IsPicker,
                BodyOfWaterId,
                cancellationToken);

            // A null result from the loader gives an empty list. A row is marked selected when its
            // Id matches the Id of any row in SelectedItems.
            var items = (species ?? new List<FishSpeciesSummaryModel>())
                .Select(s => (IFAItem)_listItemBuilder.BuildDataItem(
                    s,
                    ListMode,
                    false,
                    SelectedItems.Any(i => i.Id == s.Id),
                    FollowCommand,
                    ShowDetailCommand))
                .ToList();

            await Items.SwitchToAsync(items, cancellationToken);
        }

        private Task ToggleFollowAsync(FAListDataItem item) => ExecuteProtected(async () =>
        {
            // A row without an Action counts as not followed, so tapping it follows.
            var wasFollowing = item.Action?.IsActionExecuted ?? false;
            // The loader is updated only when the helper reports that the toggle succeeded, which
            // keeps cached species in step with the server.
            if (await FollowHelper.ToggleFollowAsync(item, EntityType.FishSpecies, wasFollowing))
            {
                await _fishSpeciesDataLoader.TryUpdateFollowStatus(item.Id, !wasFollowing);
            }
        });

        /// <summary>
        /// The missing species screen is opened with the term from Prepare as the proposed species
        /// name.
        /// </summary>
        private Task ReportMissingAsync() =>
            NavigationService.Navigate<AddMissingSpeciesViewModel, AddMissingSpeciesViewModel.Parameter>(
                new AddMissingSpeciesViewModel.Parameter { FishSpeciesName = _searchTerm });

        /// <summary>
        /// What a fish species list is opened with.
        /// </summary>
        public interface IFishSpeciesBaseListViewModelParameters
        {
            /// <summary>
            /// Left at its default, Salinity keeps all water types, as Prepare shows.
            /// </summary>
            BoWSalinityType Salinity { get; set; }
            string BodyOfWaterId { get; set; }
            ListMode ListMode { get; set; }
            Coordinate Location { get; set; }
            string SearchTerm { get; set; }
            IReadOnlyList<FishSpeciesSummaryModel> SelectedEntities { get; set; }
        }

        /// <summary>
        /// A plain settable implementation of the parameter interface, used to open a list.
        /// </summary>
        public class Parameters : IFishSpeciesBaseListViewModelParameters
        {
            public BoWSalinityType Salinity { get; set; }
            public string BodyOfWaterId { get; set; }
            public ListMode ListMode { get; set; }
            public Coordinate Location { get; set; }
            public string SearchTerm { get; set; }
            public IReadOnlyList<FishSpeciesSummaryModel> SelectedEntities { get; set; }
        }
    }
}
