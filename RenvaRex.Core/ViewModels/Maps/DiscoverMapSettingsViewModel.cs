/*
 * Lets the user choose which map layers to show, whether to show only their own posts, and the map
 * type, then saves and returns the choice. Initialize loads the stored MapDataSettings and turns
 * its pin list into seven layer flags, split into post layers (catches, fishing spots, photos,
 * reports) and point-of-interest layers (bodies of water, buoys, gauges). Every layer setter runs
 * OnLayerToggled, which updates both select-all labels and switches MyPostsOnly off when no post
 * layer is left. The MyPostsOnly setter in turn switches the post layers back on. Done writes the
 * flags back into the loaded settings, stores them and returns them as the picker result; Cancel
 * closes with a null result and stores nothing.
 */
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps
{
    /// <summary>
    /// Picker that edits map layers, the my-posts-only flag and map type, and returns them as
    /// MapDataSettings.
    /// </summary>
    public class DiscoverMapSettingsViewModel : BaseViewModelPicker<MapDataSettings> 
    {
        private MapType _mapType;
        /// <summary>
        /// The layer flags and MyPostsOnly start as true, so they hold these values only until
        /// Initialize overwrites them from the stored settings.
        /// </summary>
        private bool _includeBodyOfWaters = true;
        private bool _includeCatches = true;
        private bool _includeFishingSpots = true;
        private bool _includePhotos = true;
        private bool _includeReports = true;
        private bool _includeBuoys = true;
        private bool _includeGauges = true;
        private bool _myPostsOnly = true;
        private string _togglePoiSelectText;
        private string _togglePostsSelectText;
        /// <summary>
        /// Stays null until Initialize runs, so Done relies on Initialize having run first. Done
        /// edits this object's Pins list in place before storing it.
        /// </summary>
        private MapDataSettings _mapSettings;

        /// <summary>
        /// The three section headers are upper-cased with the current culture's rules.
        /// </summary>
        public string PostsSectionName => Strings.Posts.ToUpper();
        public string PointsOfInterestSectionName => Strings.PointsOfInterest.ToUpper();
        public string MyPostingsSectionName => Strings.Display.ToUpper();
        
        public IMvxAsyncCommand DoneCommand { get; set; }
        public IMvxAsyncCommand CancelCommand { get; set; }
        public IMvxCommand<MapType> ChangeMapTypeCommand { get; set; }
        public IMvxCommand ToggleAllPostsLayersCommand { get; set; }
        public IMvxCommand ToggleAllPoiLayersCommand { get; set; }
        public IMvxCommand<EntityType> ToggleSelectCommand { get; set; }
        public IMvxCommand<bool> SetMyPostOnlyCommand { get; set; }

        public MapType MapType
        {
            get => _mapType;
            set => SetProperty(ref _mapType, value);
        }

        public bool IncludeBodyOfWaters
        {
            get => _includeBodyOfWaters;
            set
            {
                SetProperty(ref _includeBodyOfWaters, value);
                // Each layer setter refreshes the select-all labels and can clear MyPostsOnly.
                OnLayerToggled();
            }
        }
        public bool IncludeCatches
        {
            get => _includeCatches;
            set
            {
                SetProperty(ref _includeCatches, value);
                OnLayerToggled();
            }
        }
        
        public bool IncludeFishingSpots
        {
            get => _includeFishingSpots;
            set
            {
                SetProperty(ref _includeFishingSpots, value);
                OnLayerToggled();
            }
        }
        
        public bool IncludePhotos
        {
            get => _includePhotos;
            set
            {
                SetProperty(ref _includePhotos, value);
                OnLayerToggled();
            }
        }
        
        public bool IncludeReports
        {
            get => _includeReports;
            set
            {
                SetProperty(ref _includeReports, value);
                OnLayerToggled();
            }
        }
        
        public bool IncludeBuoys
        {
            get => _includeBuoys;
            set
            {
                SetProperty(ref _includeBuoys, value);
                OnLayerToggled();
            }
        }
        
        public bool IncludeGauges
        {
            get => _includeGauges;
            set
            {
                SetProperty(ref _includeGauges, value);
                OnLayerToggled();
            }
        }
        
        /// <summary>
        /// Setting this to false leaves every layer as it is. Only a true value changes the post
        /// layers.
        /// </summary>
        public bool MyPostsOnly
        {
            get => _myPostsOnly;
            set
            {
                // Turning MyPostsOnly on re-enables all post layers, because the flag is
                // meaningless with no post layer shown.
                if (value)
                {
                    IncludeCatches = true;
                    IncludeFishingSpots = true;
                    IncludePhotos = true;
                    IncludeReports = true;
                }
                // Set after the layers, since toggling them runs OnLayerToggled, which could
                // otherwise reset this flag.
                SetProperty(ref _myPostsOnly, value);
            }
        }
        
        public string TogglePoiSelectText 
        {
            get => _togglePoiSelectText;
            set => SetProperty(ref _togglePoiSelectText, value);
        }
        public string TogglePostsSelectText 
        {
            get => _togglePostsSelectText;
            set => SetProperty(ref _togglePostsSelectText, value);
        }

        /// <summary>
        /// Each command is bound to one private handler. None of them saves anything except
        /// DoneCommand.
        /// </summary>
        public DiscoverMapSettingsViewModel(ICoreServices coreServices) : base(coreServices)
        {
            DoneCommand = new FAMvxAsyncCommand(Done);
            CancelCommand = new FAMvxAsyncCommand(Cancel);
            ChangeMapTypeCommand = new FAMvxCommand<MapType>(ChangeMapType);
            ToggleAllPostsLayersCommand = new FAMvxCommand(ToggleAllPostsLayers);
            ToggleAllPoiLayersCommand = new FAMvxCommand(ToggleAllPoiLayers);
            ToggleSelectCommand = new FAMvxCommand<EntityType>(ToggleSelect);
            SetMyPostOnlyCommand = new FAMvxCommand<bool>(SetMyPostOnly);
        }

        public override void Prepare()
        {
            // Default map type; Initialize later overwrites it from stored preferences.
            MapType = MapType.Hybrid;
        }

        public override Task Initialize()
        {
            _mapSettings = Preferences.MapSettings;
            // Loads saved settings into the toggles before the view binds.
            SetUpLayers();
            return base.Initialize();
        }

        private async Task Cancel()
        {
            // A null result lets the caller tell a cancel apart from a completed Done, which
            // returns the settings.
            await NavigationService.Close<MapDataSettings>(this, null);
        }

        private async Task Done()
        {
            // At least one layer of either kind must stay selected before saving.
            if (!IsAnyPostLayerSelected() && !IsAnyPoiLayerSelected())
            {
                // After the alert the method returns without saving or closing, so the user stays
                // on the picker to fix the selection.
                await UserInteraction.ShowAlertSingleOptionAsync(Strings.Maps_FilterNoLayerSelectedErrorTitle,
                    Strings.Maps_FilterNoLayerSelectedErrorDescription, "OK");
                return;
            }
            
            // The pins this screen shows are rebuilt from scratch so deselected ones are removed;
            // other pins (access points, waypoints, ...) are kept.
            _mapSettings.Pins.RemoveAll(p => p is EntityType.BodyOfWater or EntityType.Catch or EntityType.Location
                or EntityType.Buoy or EntityType.Gauge or EntityType.PhotoPost or EntityType.Report);
            // The pins are added back in a fixed order: BodyOfWater, Catch, Location, Buoy, Gauge,
            // PhotoPost, Report. For example, stored pins [X, Catch, Buoy], where X is not a layer
            // on this screen, with Buoy switched off and Gauge switched on, become [X, Catch,
            // Gauge].
            if (IncludeBodyOfWaters)
            {
                _mapSettings.Pins.Add(EntityType.BodyOfWater);
            }

            if (IncludeCatches)
            {
                _mapSettings.Pins.Add(EntityType.Catch);
            }

            if (IncludeFishingSpots)
            {
                _mapSettings.Pins.Add(EntityType.Location);
            }

            if (IncludeBuoys)
            {
                _mapSettings.Pins.Add(EntityType.Buoy);
            }

            if (IncludeGauges)
            {
                _mapSettings.Pins.Add(EntityType.Gauge);
            }

            if (IncludePhotos)
            {
                _mapSettings.Pins.Add(EntityType.PhotoPost);
            }

            if (IncludeReports)
            {
                _mapSettings.Pins.Add(EntityType.Report);
            }

            _mapSettings.MyPostsOnly = MyPostsOnly;
            _mapSettings.MapType = MapType;
            // Saved to preferences before the result is returned to the caller.
            Preferences.MapSettings = _mapSettings;
            await SetPickerResult(_mapSettings);
        }

        /// <summary>
        /// Runs on every layer set, even when the value does not change. A group's label reads
        /// "unselect all" while any layer in that group is on, which matches what the matching
        /// toggle-all command will do.
        /// </summary>
        private void OnLayerToggled()
        {
            var isAnyPostLayerSelected = IsAnyPostLayerSelected();
            var isAnyPoiLayerSelected = IsAnyPoiLayerSelected();
            TogglePostsSelectText = isAnyPostLayerSelected
                ? Strings.UnselectAll
                : Strings.SelectAll;
            TogglePoiSelectText = isAnyPoiLayerSelected
                ? Strings.UnselectAll
                : Strings.SelectAll;
            // With no post layer left, showing only my posts cannot apply, so it is switched off.
            if (!isAnyPostLayerSelected)
            {
                // This goes through the MyPostsOnly setter with false, which skips the block that
                // re-enables layers. Because of that, the calls don't loop back into
                // OnLayerToggled.
                MyPostsOnly = false;
            }
        }

        /// <summary>
        /// The map type, like every other choice here, is only stored when Done runs.
        /// </summary>
        private void ChangeMapType(MapType mapType)
        {
            MapType = mapType;
        }

        private void SetMyPostOnly(bool myPostsOnly)
        {
            MyPostsOnly = myPostsOnly;
        }

        /// <summary>
        /// Entity types that are not one of the seven layers are ignored.
        /// </summary>
        private void ToggleSelect(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    IncludeBodyOfWaters = !IncludeBodyOfWaters;
                    break;
                case EntityType.Catch:
                    IncludeCatches = !IncludeCatches;
                    break;
                case EntityType.Location:
                    IncludeFishingSpots = !IncludeFishingSpots;
                    break;
                case EntityType.PhotoPost:
                    IncludePhotos = !IncludePhotos;
                    break;
                case EntityType.Report:
                    IncludeReports = !IncludeReports;
                    break;
                case EntityType.Buoy:
                    IncludeBuoys = !IncludeBuoys;
                    break;
                case EntityType.Gauge:
                    IncludeGauges = !IncludeGauges;
                    break;
            }
        }
        
        /// <summary>
        /// Example: with only Catch on, any-selected is true, so all four layers are set to false.
        /// Once the last post layer goes off, OnLayerToggled switches MyPostsOnly off. Switching
        /// the layers back on leaves MyPostsOnly off.
        /// </summary>
        private void ToggleAllPostsLayers()
        {
            // Selects all post layers when none is selected, otherwise clears all of them.
            var newValue = !IsAnyPostLayerSelected();
            IncludeCatches = newValue;
            IncludeFishingSpots = newValue;
            IncludePhotos = newValue;
            IncludeReports = newValue;
        }
        
        /// <summary>
        /// This group has no linked flag, so clearing these layers only changes the
        /// point-of-interest label.
        /// </summary>
        private void ToggleAllPoiLayers()
        {
            // Same rule for the points-of-interest layers.
            var newValue = !IsAnyPoiLayerSelected();
            IncludeBodyOfWaters = newValue;
            IncludeBuoys = newValue;
            IncludeGauges = newValue;
        }

        private void SetUpLayers()
        {
            // Layer order matters: post layers are set before MyPostsOnly, which is restored
            // afterwards from the stored value.
            IncludeBuoys = _mapSettings.Pins.Contains(EntityType.Buoy);
            IncludeGauges = _mapSettings.Pins.Contains(EntityType.Gauge);
            IncludePhotos = _mapSettings.Pins.Contains(EntityType.PhotoPost);
            IncludeCatches = _mapSettings.Pins.Contains(EntityType.Catch);
            IncludeReports = _mapSettings.Pins.Contains(EntityType.Report);
            IncludeFishingSpots = _mapSettings.Pins.Contains(EntityType.Location);
            IncludeBodyOfWaters = _mapSettings.Pins.Contains(EntityType.BodyOfWater);
            // If the stored flag is true but no post pin was stored, this setter switches on all
            // four post layers. The loaded state then differs from the stored pins until Done
            // saves it.
            MyPostsOnly = _mapSettings.MyPostsOnly;
            MapType = _mapSettings.MapType;
            // The labels are worked out again from the final layer state, after any layers that
            // MyPostsOnly switched back on.
            TogglePostsSelectText = IsAnyPostLayerSelected()
                ? Strings.UnselectAll 
                : Strings.SelectAll;
            TogglePoiSelectText = IsAnyPoiLayerSelected()
                ? Strings.UnselectAll 
                : Strings.SelectAll;
        }

        /// <summary>
        /// Only these four layers count as posts. MyPostsOnly depends on this group and the
        /// select-all posts label reflects it.
        /// </summary>
        private bool IsAnyPostLayerSelected()
        {
            return IncludeCatches || IncludeFishingSpots || IncludePhotos || IncludeReports;
        }
        
        /// <summary>
        /// These three layers make up the points-of-interest group. They don't affect MyPostsOnly.
        /// </summary>
        private bool IsAnyPoiLayerSelected()
        {
            return IncludeBodyOfWaters || IncludeBuoys || IncludeGauges;
        }
    }
}
