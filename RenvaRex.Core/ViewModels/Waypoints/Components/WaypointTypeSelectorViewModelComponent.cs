/*
 * Builds and maintains the list of waypoint types a user picks from. Initialize creates one item
 * per type, marks any preselected one and fills Items from GetWaypointList. GetWaypointList puts
 * the selection first, then recently used types, then the rest in list order, and cuts the list
 * after four entries with a show-more toggle. ItemSelected, run through ItemSelectedCommand, moves
 * the selection or flips the toggle and then reconciles Items with a freshly computed list.
 * Recently used types are kept in preferences; AddRecentlyUsed updates them but does not rebuild
 * Items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Waypoints.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Waypoints.Components
{
    public class WaypointTypeSelectorViewModelComponent
        : BaseViewModelComponent, IWaypointTypeSelectorViewModelComponent
    {
        private readonly IPreferences _preferences;

        /// <summary>
        /// Current choice; ItemSelected keeps its IsSelected true while clearing the previous one,
        /// and GetWaypointList pins it to the top.
        /// </summary>
        private WaypointTypeItemViewModel? _selectedWaypointTypeItemViewModel;
        /// <summary>
        /// Built once per Initialize; every later list rebuild reuses these same instances, which
        /// lets ItemSelected match old and new entries by reference.
        /// </summary>
        public List<WaypointTypeItemViewModel> _allWaypointTypeItemViewModel;

        /// <summary>
        /// One toggle instance shared by all rebuilds; its IsShowingMore decides whether
        /// GetWaypointList stops after the first four types.
        /// </summary>
        private WaypointShowMoreItemViewModel _showingMoreItem = new WaypointShowMoreItemViewModel { IsShowingMore = false };

        /// <summary>
        /// Each type is stored as its integer value, joined by commas, and the getter parses them
        /// back in the same order; the getter returns null when the key has no stored string.
        /// </summary>
        protected IEnumerable<WaypointType>? RecentlyUsed
        {
            get => _preferences
                .GetString("RecentlyUsedWaypointTypes", null)
                ?.Split(',')
                ?.Select(r => (WaypointType)int.Parse(r));
            set
            {
                var recentlyUsed =
                    string.Join(",", value?.Select(r => ((int)r).ToString()));

                _preferences.SetString(
                    "RecentlyUsedWaypointTypes",
                    recentlyUsed);
            }
        }

        public WaypointType? SelectedWaypointType => _selectedWaypointTypeItemViewModel?.Id;

        public FAObservableCollection<IWaypointSelectorItemViewModel> Items { get; private set; }

        public IMvxCommand<IWaypointSelectorItemViewModel> ItemSelectedCommand { get; }

        public WaypointTypeSelectorViewModelComponent(
            IPreferences preferences,
            ICoreServices coreServices) : base(coreServices)
        {
            _preferences = preferences;
            ItemSelectedCommand = new FAMvxAsyncCommand<IWaypointSelectorItemViewModel>(ItemSelected);
        }

        public void Initialize(WaypointType? waypointTypeSelected)
        {
            var createWaypointTypeItemViewModel = (WaypointType waypointType)=> new WaypointTypeItemViewModel
               {
                   Id = waypointType,
                   Name = waypointType.GetName(),
                   Photo = new Media { MediaUri = waypointType.GetPhotoName() }
               };
            _allWaypointTypeItemViewModel =
                [
                    createWaypointTypeItemViewModel(WaypointType.Marker),
                    createWaypointTypeItemViewModel(WaypointType.FishingTip),
                    createWaypointTypeItemViewModel(WaypointType.Notes),

                    createWaypointTypeItemViewModel(WaypointType.Fishing_Baitfish),
                    createWaypointTypeItemViewModel(WaypointType.Fishing_BiteOrStrike),
                    createWaypointTypeItemViewModel(WaypointType.Fishing_FishingSpot),
                    createWaypointTypeItemViewModel(WaypointType.Fishing_HoneyHole),
                    createWaypointTypeItemViewModel(WaypointType.Fishing_School),

                    createWaypointTypeItemViewModel(WaypointType.Diving_Spot),

                    createWaypointTypeItemViewModel(WaypointType.Sighting_Crab),
                    createWaypointTypeItemViewModel(WaypointType.Sighting_Fish),
                    createWaypointTypeItemViewModel(WaypointType.Sighting_Lobster),
                    createWaypointTypeItemViewModel(WaypointType.Sighting_Octopus),
                    createWaypointTypeItemViewModel(WaypointType.Sighting_Shellfish),
                    createWaypointTypeItemViewModel(WaypointType.Sighting_Shrimp),

                    createWaypointTypeItemViewModel(WaypointType.WaterFeatures_Rapids),
                    createWaypointTypeItemViewModel(WaypointType.WaterFeatures_StrongCurrents),
                    createWaypointTypeItemViewModel(WaypointType.WaterFeatures_Structure),
                    createWaypointTypeItemViewModel(WaypointType.WaterFeatures_Vegetation),
                    createWaypointTypeItemViewModel(WaypointType.WaterFeatures_Waterfall),

                    createWaypointTypeItemViewModel(WaypointType.Amenities_Camping),
                    createWaypointTypeItemViewModel(WaypointType.Amenities_Parking),
                    createWaypointTypeItemViewModel(WaypointType.Amenities_PicnicArea),
                    createWaypointTypeItemViewModel(WaypointType.Amenities_Restrooms),
                    createWaypointTypeItemViewModel(WaypointType.Amenities_Shelter),

                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_Anchorages),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_BeachAccess),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_BoatRamps),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_Fads),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_FishingJetties),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_KayakAccess),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_Marinas),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_OilPlatforms),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_FishingPiers),
                    createWaypointTypeItemViewModel(WaypointType.AccessPoint_WaterAccess),

                    createWaypointTypeItemViewModel(WaypointType.UnderwaterStructure_ArtificialReefs),
                    createWaypointTypeItemViewModel(WaypointType.UnderwaterStructure_FishAttractors),
                    createWaypointTypeItemViewModel(WaypointType.UnderwaterStructure_Shipwreck)
                ];

            // Single throws if the given type is not one of those listed above, so only listed
            // types can be preselected.
            if (waypointTypeSelected.HasValue)
            {
                var waypoint = _allWaypointTypeItemViewModel
                    .Single(r => r.Id == waypointTypeSelected.Value);

                waypoint.IsSelected = true;

                _selectedWaypointTypeItemViewModel = waypoint;
            }

            // Replaces Items with a new collection, whereas ItemSelected updates the existing one
            // in place.
            Items = new FAObservableCollection<IWaypointSelectorItemViewModel>(GetWaypointList());
        }

        private IEnumerable<IWaypointSelectorItemViewModel> GetWaypointList()
        {
            // Read again on each enumeration because the iterator is lazy, so a rebuild picks up
            // AddRecentlyUsed calls made since the last one.
            var recentlyUsed = RecentlyUsed?.ToList() ?? new List<WaypointType>();

            // Sort key: the selection gets 0, and a recently used type at position p gets p + 1.
            // Any other type gets its list index plus the recent count plus 1, which keeps it
            // behind every recent one. OrderBy is stable, so ties keep list order. Example: recent
            // [Notes, Marker], selection Diving_Spot: Diving_Spot 0, Notes 1, Marker 2, FishingTip
            // 1 + 2 + 1 = 4, Fishing_Baitfish 3 + 2 + 1 = 6.
            var recent = _allWaypointTypeItemViewModel
                .Select((w, index) => (w, index)).Select(item => new { item, w = item.Item1 })
                .Select(a => new { a, recentlyUsedIndex = recentlyUsed.IndexOfFirstOrDefault(c => c == a.w.Id) })
                .Select(a => new { a, order = a.a.w.Id == _selectedWaypointTypeItemViewModel?.Id ?
                    0 :
                    a.recentlyUsedIndex >= 0 ? a.recentlyUsedIndex + 1 : a.a.item.index + recentlyUsed.Count() + 1 })
                .OrderBy(a => a.order)
                .Select(a => a.a.a.w);

            // The toggle is emitted after the fourth type. When the list is collapsed, enumeration
            // stops there; when it is expanded, the remaining types follow the toggle.
            int pos = 0;
            foreach (var item in recent)
            {
                yield return item;
                if (++pos == 4)
                {
                    yield return _showingMoreItem;
                    if (!_showingMoreItem.IsShowingMore)
                    {
                        break;
                    }
                }
            }
        }

        private async Task ItemSelected(IWaypointSelectorItemViewModel item)
        {
            // Kept so its IsSelected can be cleared and so IsUpdated can treat its row as changed.
            var previouSelection = _selectedWaypointTypeItemViewModel;

            if (item is WaypointTypeItemViewModel typeItemViewModel)
            {
                _selectedWaypointTypeItemViewModel = typeItemViewModel;

                if (previouSelection != null)
                {
                    previouSelection.IsSelected = false;
                }

                typeItemViewModel.IsSelected = true;
                // Choosing a type collapses the list, which then shows the new selection in first
                // place.
                _showingMoreItem.IsShowingMore = false;
            }
            else if (item is WaypointShowMoreItemViewModel)
            {
                // The toggle only flips the expanded state and leaves the selection as it was.
                _showingMoreItem.IsShowingMore = !_showingMoreItem.IsShowingMore;
            }


            // Reconciles Items with the recomputed list rather than replacing it. Entries are
            // matched by reference, which works because the type items and the toggle are the same
            // instances on every rebuild. IsUpdated is the check applied to matched pairs.
            await Items.BatchUpdate()
                .Switch(
                    GetWaypointList(),
                    (a, b) => a == b,
                    (a, b) => IsUpdated(a, b, previouSelection, _selectedWaypointTypeItemViewModel))
                .ApplyAsync();
        }

        /// <summary>
        /// True for any pair that involves the toggle or the old or new selection. These are the
        /// only items whose IsSelected or IsShowingMore can change in ItemSelected.
        /// </summary>
        private static bool IsUpdated(
            IWaypointSelectorItemViewModel a,
            IWaypointSelectorItemViewModel b,
            IWaypointSelectorItemViewModel? previousSelection,
            IWaypointSelectorItemViewModel? newSelection)
        {
            return a is WaypointShowMoreItemViewModel ||
                    b is WaypointShowMoreItemViewModel ||
                    a == previousSelection ||
                    b == previousSelection ||
                    a == newSelection ||
                    b == newSelection;
        }

        /// <summary>
        /// Moves the type to the front and keeps at most four entries. Distinct keeps the first
        /// occurrence, so adding Marker to [Notes, Marker, Diving_Spot, Fishing_School] first gives
        /// [Marker, Notes, Marker, Diving_Spot, Fishing_School] and then [Marker, Notes,
        /// Diving_Spot, Fishing_School].
        /// </summary>
        public void AddRecentlyUsed(WaypointType waypointType)
        {
            var recentlyUsed = RecentlyUsed?.ToList();
            if (recentlyUsed != null)
            {
                recentlyUsed.Insert(0, waypointType);
            }
            else
            {
                recentlyUsed = new List<WaypointType> { waypointType };
            }

            RecentlyUsed = recentlyUsed.Distinct().Take(4);
        }
    }
}
