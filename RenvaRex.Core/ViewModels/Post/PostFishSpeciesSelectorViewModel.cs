/*
 * Fish-species step of post creation, built on the base species list in single-pick mode.
 * `Initialize` fills the base list parameters from the catch in the shared post state and
 * preselects a species taken from restored tombstone data or, failing that, from the catch.
 * `ContinueAsync` writes the pick back to the catch and records it as recently used. It then
 * either closes (picker mode) or moves the creation flow on, and `ViewAppeared` resyncs the
 * selection after returning from the next step. The post state and a small tombstone record are
 * saved to the bundle and read back through `OnSerializedDataRestored`.
 */
using MvvmCross.Commands;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Core.ViewModels.FishSpecies.Components;
using RenvaRex.Core.ViewModels.FishSpecies.Utils;
using RenvaRex.Core.ViewModels.Post.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
    public class PostFishSpeciesSelectorViewModel : FishSpeciesBaseListViewModel, IMvxViewModel<PostCreationParameters, BooleanResult>
    {
        private Media _fishSpeciesPhoto;
        private IPostCreationFlowService _creationFlowService;
        /// <summary>
        /// Shared post-creation state; `CatchModel` reads the post under edit from it, and it is
        /// saved and reloaded with the bundle.
        /// </summary>
        private IPostCreationState _postState;
        /// <summary>
        /// Set when `ContinueAsync` moves to the next step, so `ViewAppeared` knows to reread the
        /// catch on return.
        /// </summary>
        bool _movedToNextScreen;
        /// <summary>
        /// Species read back from tombstone data; when present it takes precedence over the catch's
        /// own species in `Initialize`.
        /// </summary>
        private IdDescription<string> _restoredFishSpecies;
        bool _pickerMode;
        
        /// <summary>
        /// Null when the post is not a `Catch`.
        /// </summary>
        private Catch CatchModel => _postState?.Post as Catch;

        public IMvxAsyncCommand ContinueCommand { get; }
        public List<Media> Images => _postState?.State?.MediaParametes?.MediaItems ?? new List<Media>();
        protected override bool ShouldCloseOnItemSelected => false;
        public bool IsPickerMode => _pickerMode;
        public bool IsEditing => _postState?.State?.IsEditing ?? false;

        /// <summary>
        /// Bundle keys for this screen. "TombstoneData" must match the key written in
        /// `SaveStateToBundle` and tested in `OnSerializedDataRestored`.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>
        {
            "IPostCreationState",
            "TombstoneData"
        };

        public PostFishSpeciesSelectorViewModel(
            ICoreServices coreServices,
            IFishSpeciesDataLoader fishSpeciesDataLoader,
            IRecentlyUsedManager recentlyUsedManager,
            IListItemBuilder listItemBuilder,
            IFishSpeciesSearchViewModelComponent fishSpeciesSearchViewModelComponent,
            ILocationService locationService,
            IPostCreationFlowService creationFlowService,
            IPostCreationState postState,
            IMvxHelper mvxHelper)
            : base(coreServices,
                  fishSpeciesDataLoader,
                  recentlyUsedManager,
                  listItemBuilder,
                  fishSpeciesSearchViewModelComponent,
                  locationService,
                  mvxHelper)
        {
            _creationFlowService = creationFlowService;
            _postState = postState;            
            ContinueCommand = new FAMvxAsyncCommand(ContinueAsync);
            ViewName = Strings.SelectFishSpecies;
        }

        public override async Task Initialize()
        {
            // For example, a restored species "A" wins over a catch species "B". If neither
            // exists, no item starts selected.
            var selectedFishSpecies = _restoredFishSpecies ?? CatchModel.FishSpecies;
            var parameters = new Parameters
            {
                BodyOfWaterId = CatchModel.BodyOfWater?.Id,
                ListMode = ListMode.SinglePick,
                Location = CatchModel.Location?.ToCoordinate(),
                SelectedEntities = selectedFishSpecies == null
                    ? null
                    : new List<FishSpeciesSummaryModel>
                    {
                        new FishSpeciesSummaryModel
                        {
                            Id = selectedFishSpecies.Id,
                            IsSelected = true,
                            Title = selectedFishSpecies.Description
                        }
                    },
            };

            // Base parameters are built here rather than passed in, because this view model's own
            // `Prepare` takes `PostCreationParameters` instead.
            base.Prepare(parameters);
            
            await base.Initialize();
        }

        public void Prepare(PostCreationParameters parameters)
        {
            // Picker mode set by the caller; restored tombstone data can replace it later.
            _pickerMode = parameters.PickerMode;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Only after coming back from a step this screen opened does the list selection get
            // reset from the catch's species.
            if (_movedToNextScreen)
            {
                ReadFromModel(CatchModel);
                _movedToNextScreen = false;
            }

            RaiseAllPropertiesChanged();
        }

        private void ReadFromModel(PostBase model)
        {
            if (model is Catch thisModel)
            {
                if (thisModel.FishSpecies?.Id != null)
                {
                    // Runs without being awaited and is tied to `AliveToken`; a catch with no
                    // species leaves the current selection as it is.
                    SetSelection(new List<FishSpeciesSummaryModel>()
                    {
                        new FishSpeciesSummaryModel
                        {
                            Id = thisModel.FishSpecies.Id,
                            IsSelected = true,   
                            Title = thisModel.FishSpecies.Description                     
                        }
                    }, AliveToken).FireAndForget();
                }                
            }
        }

        async Task ContinueAsync()
        {
            // Single-pick list, so only the first selected item counts; with none selected, the
            // catch's species is cleared.
            var selectedItem = SelectedItems.FirstOrDefault();
            
            if (selectedItem != null)
            {
                CatchModel.FishSpecies = new IdDescriptionWithPhoto<string>
                {
                    Id = selectedItem.Id,
                    Description = selectedItem.Title
                };

                // Stores the pick in the recently used list under the fish-species entity type,
                // along with its subtitle and image.
                _recentlyUsedManager.Add(selectedItem.Id, selectedItem.Title, selectedItem.Subtitle, selectedItem.PrimaryImage.Image, Enums.EntityType.FishSpecies);
            }
            else
            {
                CatchModel.FishSpecies = null;
            }

            // In picker mode the base list's token source is cancelled before closing. Otherwise
            // the flag is set before navigating so the return trip resyncs.
            if(IsPickerMode)
            {
                _cancellationTokenSource.Cancel();
                await NavigationService.Close(this);
            }
            else
            {
                _movedToNextScreen = true;
                await _creationFlowService.NavigateToNextStep(PostCreationStep.FishSpecies);
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Post state goes into the bundle first, under its own key, beside the tombstone
            // entry.
            _postState.SaveToBundle(bundle);

            bundle.Data["TombstoneData"] = CoreServices.JsonService.SerializeObject(
                new TombstoneData
                {
                    PickerMode = _pickerMode,
                    SelectedFishSpecies = SelectedItems.FirstOrDefault() is FAListDataItem selectedItem ? CatchModel.FishSpecies = new IdDescriptionWithPhoto<string>
                    {
                        Id = selectedItem.Id,
                        Description = selectedItem.Title
                    } : null,                    
                });
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);
            // Each restored key goes to the post state, which picks out its own entry.
            _postState.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);

            if (bundleKey == "TombstoneData")
            {
                var savedState = CoreServices.JsonService.DeserializeObject<TombstoneData>(serializedParameter);

                // A payload that deserializes to null leaves picker mode and the restored species
                // at their defaults.
                if(savedState != null)
                {
                    _pickerMode = savedState.PickerMode;
                    _restoredFishSpecies = savedState.SelectedFishSpecies;
                }
            }

        }

        /// <summary>
        /// Hides the base `Parameters`. `Salinity` and `SearchTerm` are never set in `Initialize`,
        /// so they keep their defaults.
        /// </summary>
        public new class Parameters :
            FishSpeciesBaseListViewModel.IFishSpeciesBaseListViewModelParameters
        {
            public BoWSalinityType Salinity { get; set; }
            public string BodyOfWaterId { get; set; }
            public ListMode ListMode { get; set; }
            public Coordinate Location { get; set; }
            public string SearchTerm { get; set; }
            public IReadOnlyList<FishSpeciesSummaryModel> SelectedEntities { get; set; }
        }

        /// <summary>
        /// This class is used to store the values that spawn to the next screen.
        /// </summary>
        public class TombstoneData
        {
            public bool PickerMode { get; set; }
            public IdDescription<string> SelectedFishSpecies { get; set; }
        }
    }
}
