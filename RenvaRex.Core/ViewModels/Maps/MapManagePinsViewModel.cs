/*
 * Lets the user choose which pin types of one entity kind to show on a map, and returns the chosen
 * types when the view closes. Prepare stores the parameters and a deep copy of the map settings.
 * Initialize then builds the sorted item list from that copy and sets the toggle label. The toggle
 * commands flip item selection and refresh the label, and Done closes with the selected ids. The
 * parameters are serialized into the bundle and replayed through Prepare on restore.
 */
#nullable enable
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps
{
    public class MapManagePinsViewModel : BaseViewModel,
        IMvxViewModel<MapManagePinsViewModel.Parameters, IEnumerable<EntityType>>
    {
        /// <summary>
        /// The key resolves to "MapManagePinsViewModelBundleKey", built from nameof values.
        /// </summary>
        private const string BundleKey =
            $"{nameof(MapManagePinsViewModel)}{nameof(BundleKey)}";

        private Parameters _parameters;
        private string _toggleSelectText;
        private MapDataSettings _mapDataSettings;
        private EntityType _entityType;

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IEnumerable<PinTypeItemViewModel> Items { get; private set; }

        public string ToggleSelectText
        {
            get => _toggleSelectText;
            set => SetProperty(ref this._toggleSelectText, value);
        }

        public string Title => _parameters.EntityType.Pluralize(true);

        public IMvxCommand<PinTypeItemViewModel> PinToggleCommand { get; }

        public IMvxAsyncCommand DoneCommand { get; }

        public IMvxCommand ToggleAllPinsCommand { get; }

        protected override IList<string>? BundleKeys { get; set; } = new List<string> { BundleKey };

        public MapManagePinsViewModel(ICoreServices coreServices) : base(coreServices)
        {
            PinToggleCommand = new FAMvxCommand<PinTypeItemViewModel>(PinToggle);
            DoneCommand = new FAMvxAsyncCommand(Done);
            ToggleAllPinsCommand = new FAMvxCommand(ToggleAllPins);
        }

        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            // Working on a deep copy keeps this view model from sharing the caller's settings
            // instance.
            _mapDataSettings = _parameters.MapDataSettings.DeepCloneByExpressionTrees();
            _entityType = _parameters.EntityType;
        }

        public override Task Initialize()
        {
            BuildItems();
            SetToggleSelectText();

            return base.Initialize();
        }

        private void BuildItems()
        {
            // Waypoints come from the static AvailableWaypointTypes list, while the other two
            // kinds come from the cloned instance. Any other entity type throws ArgumentException,
            // and Initialize does not catch it.
            IEnumerable<PinTypeItemViewModel> buildList = _entityType switch
            {
                EntityType.Waypoint => MapDataSettings.AvailableWaypointTypes.Select(p =>
                    CreatePinTypeItemViewModel(p)).ToList(),

                EntityType.AccessPoint => _mapDataSettings.AllAccessPointPins.Select(p =>
                    CreatePinTypeItemViewModel(p)).ToList(),

                EntityType.UnderwaterStructure => _mapDataSettings.AllUnderwaterStructurePins.Select(p =>
                    CreatePinTypeItemViewModel(p)).ToList(),

                _ => throw new ArgumentException($"Type {_entityType} is not supported"),
            };

            // OrderBy is deferred, so each enumeration re-sorts the materialized list. It still
            // yields the same item objects, so selection changes persist between reads.
            Items = buildList.OrderBy(i => i.Name);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The source is cancelled only when the view is finishing and its task has neither
            // completed nor faulted. A null source fails the pattern, so nothing is cancelled.
            ExecuteProtected(() =>
            {
                // Set the action result and close the view
                if(viewFinishing && CloseCompletionSource is
                    {
                        Task.IsCompleted: false,
                        Task.IsFaulted: false
                    })
                {
                    CloseCompletionSource?.TrySetCanceled();
                }

                base.ViewDestroy(viewFinishing);
            });
        }

        private void PinToggle(PinTypeItemViewModel item)
        {
            ExecuteProtected(() =>
            {
                // Flipping must be followed by the label refresh so the button text matches the
                // new selection.
                item.IsSelected = !item.IsSelected;
                SetToggleSelectText();
            });
        }

        private Task Done()
        {
            return ExecuteProtected(async () =>
            {
                // The result is the ids of the selected items, in name order, and is empty when
                // nothing is selected.
                await NavigationService.Close(this, Items.Where(p => p.IsSelected).Select(p => p.Id));
            });
        }

        private void ToggleAllPins()
        {
            ExecuteProtected(async () =>
            {
                // If any item is selected, all are cleared, and all are selected only when none
                // are. For example, with 1 of 3 selected, all three become unselected.
                var selectValue = !Items.Any(i => i.IsSelected);

                foreach(var item in Items)
                {
                    item.IsSelected = selectValue;
                }

                SetToggleSelectText();
            });
        }

        private void SetToggleSelectText()
        {
            var hasSelections = Items.Any(i => i.IsSelected);
            // The label switches to "unselect all" as soon as one item is selected, matching what
            // ToggleAllPins will do.
            ToggleSelectText = hasSelections ? Strings.UnselectAll : Strings.SelectAll;
        }

        private PinTypeItemViewModel CreatePinTypeItemViewModel(EntityType entityType)
        {
            return new PinTypeItemViewModel
            {
                Id = entityType,
                Name = entityType.Pluralize(true),
                Photo = new()
                {
                    MediaUri = entityType.GetMapSettingsPhotoName(),
                },
                IsSelected = _mapDataSettings.HasPin(entityType)
            };
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Only the parameters are stored, not the items' current selection state.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Keys belonging to other state are ignored here.
            if(bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                // Prepare runs again so the settings are re-cloned from the deserialized copy, as
                // on first navigation.
                Prepare(_parameters);
            }
        }

        /// <summary>
        /// EntityType picks which pin list is shown and the Title, while MapDataSettings supplies
        /// which pins start selected.
        /// </summary>
        public class Parameters
        {
            public MapDataSettings MapDataSettings { get; set; }

            public EntityType EntityType { get; set; }
        }
    }
}
#nullable restore
