/*
 * Shows a multi-pick list of the user's tackle box gear for filling the products of the setup in
 * the shared setup state. Prepare switches to multi-pick and preselects either gear restored from
 * a saved bundle or the setup's current products. Each pick, product message or tackle box change
 * goes through the selector component first, and then GearSetup.Products is rebuilt from the
 * component's selection. Continue saves the setup through the helper and, on success, changes
 * presentation with a deep-back hint. Bundle save writes the shared state plus the selected gear
 * summaries under a second key, which restore loads into _restoredGears for the next Prepare.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models.TackleGear;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearSetupProductsSelectorViewModel : TackleBoxBaseViewModel
        , ITackleGearProductSelectableListViewModel
    {
        /// <summary>
        /// The serialized form of the current selection, stored under the "TombstoneData" bundle
        /// key.
        /// </summary>
        public class TombstoneData
        {
            public List<GearSummary> SelectedGears { get; set; }
        }

        /// <summary>
        /// Passed to the base Prepare overload to mark which entities start out selected.
        /// </summary>
        public class SelectionParameters : ISelectedItemsParameters
        {
            public IReadOnlyList<GearSummary> SelectedEntities { get; set; }
        }

        private readonly ITackleGearProductsSelectorComponent _tackleGearProductsSelectorComponent;
        /// <summary>
        /// Set only by OnSerializedDataRestored; when present, it takes precedence over the setup's
        /// products in Prepare.
        /// </summary>
        private List<Models.TackleGear.GearSummary> _restoredGears;

        /// <summary>
        /// OnSerializedDataRestored handles both keys: the state object reloads the first, and this
        /// class reads TombstoneData itself.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>() { "TackleGearSetupState", "TombstoneData" };

        public TackleGearSetup GearSetup => _tackleGearSetupState.State?.GearSetup;
        public bool IsEditing => _tackleGearSetupState.State?.IsEditing ?? false;
        public ITackleGearSetupHelper TackleGearSetupHelper { get; }
        protected override bool HasSetups => false; // Show the FirstItemAddButton rather than the SetupsAddTip

        public IMvxAsyncCommand ContinueCommand { get; }

        public TackleGearSetupProductsSelectorViewModel(
            ICoreServices coreServices,
            ITackleGearService tackleGearService,
            ISearchRecentlyUsedManager recentlyUsedManager,
            ITackleGearListItemBuilder listItemBuilder,
            IMessageViewModelComponent messageViewModelComponent,
            IDetailsNavigationService detailsNavigationService,
            IReviewSummaryUpdater reviewSummaryUpdater,
            ITackleGearCategoriesViewModelComponent tackleGearCategoriesViewModelComponent,
            ITackleGearProductsSelectorComponent tackleGearProductsSelectorComponent,
            IContextMenu contextMenu,
            ITackleGearSetupHelper tackleGearSetupHelper,
            ITackleGearSetupState tackleGearSetupState,
            IMvxHelper mvxHelper)
            : base(coreServices,
                  tackleGearService,
                  recentlyUsedManager,
                  listItemBuilder,
                  messageViewModelComponent,
                  detailsNavigationService,
                  reviewSummaryUpdater,
                  tackleGearCategoriesViewModelComponent,
                  contextMenu,
                  tackleGearSetupState,
                  mvxHelper)
        {
            _tackleGearProductsSelectorComponent = tackleGearProductsSelectorComponent;

            TackleGearSetupHelper = tackleGearSetupHelper;

            ContinueCommand = new FAMvxAsyncCommand(ContinueAsync);
        }

        public override void Prepare()
        {
            base.Prepare();

            ListMode = ListMode.MultiPick;

            // Find those items that are already selected, if any.
            Prepare(new SelectionParameters()
            {
                SelectedEntities = _restoredGears ?? GearSetup.Products?.Select(p => p.ToGearSummary()).ToList() ?? new()
            });
        }

        public override Task Initialize()
        {
            // The component is bound to this view model before base initialization runs.
            _tackleGearProductsSelectorComponent.Init(this);

            return base.Initialize();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Added per appearance and removed in ViewDisappeared, so the handler is never
            // attached twice.
            Items.AfterBatchUpdate += AfterBatchUpdate;
            // Raised on appearance so the empty or loading display reflects the current list.
            RaisePropertyChanged(() => ItemsIsEmptyOrLoading);
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            Items.AfterBatchUpdate -= AfterBatchUpdate;
        }

        protected override string GetViewName()
        {
            // The title is the name entered on the previous screen, or null when there is no
            // setup.
            return GearSetup?.Name;
        }

        protected override GearSummaryItemViewModel BuildProductItem(UserTackleBoxSummaryModel userGear)
        {
            var item = ListItemBuilder.BuildDataItem(userGear, new FAMvxCommand<GearSummaryItemViewModel>(g =>
                ShowGearDetailsCommand.Execute(g)));

            // Matches on GearSummary.Id against the current selection, so rebuilt items keep their
            // checked state; it is false while _selectedItems is null.
            item.IsSelected = _selectedItems?.Any(c => c.GearSummary.Id == item.GearSummary.Id) ?? false;

            return item;
        }

        private Task ContinueAsync()
        {
            return this.ExecuteProtected(async () =>
            {
                // The second argument is false here, whereas the naming screen passes true when
                // editing; presentation changes only when the helper returns true.
                if (await TackleGearSetupHelper.AddEditGearSetup(GearSetup, false, _cancellationTokenSource.Token))
                {
                    await NavigationService.ChangePresentation(new DeepBackPresentationHint(1));
                }
            });
        }

        protected override Task OnProductMessageReceived(TackleGearProductMessage message)
        {
            return this.ExecuteProtected(async () =>
            {
                // The component updates the selection first, so the rebuild below sees the result
                // of the message.
                await _tackleGearProductsSelectorComponent.OnProductMessageReceived(message);

                UpdateGearSetupProducts();
            });
        }

        protected override Task OnMyTackleBoxChanged(MyTackleBoxChangedMessage message)
        {
            return this.ExecuteProtected(async () =>
            {
                await _tackleGearProductsSelectorComponent.OnMyTackleBoxChanged(message);

                UpdateGearSetupProducts();
            });
        }

        protected override Task ItemSelected(FAList.IFAItem item)
        {
            return this.ExecuteProtected(async () =>
            {
                await _tackleGearProductsSelectorComponent.ItemSelected(item as ITackleGearItemViewModel);

                UpdateGearSetupProducts();
            });
        }

        /// <summary>
        /// Called after every selection-related change, so the shared setup always mirrors the
        /// component's selection.
        /// </summary>
        private void UpdateGearSetupProducts()
        {
            // The list is replaced rather than edited: picking a third item yields a new
            // three-item list.
            GearSetup.Products = _tackleGearProductsSelectorComponent.GetSelectedModelItems().ToList();
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            this.ExecuteProtected(() =>
            {
                base.SaveStateToBundle(bundle);
                _tackleGearSetupState.SaveToBundle(bundle);

                // The selection is saved from _selectedItems as gear summaries rather than from
                // GearSetup.Products, so Prepare can preselect the same items after restore.
                bundle.Data["TombstoneData"] = CoreServices.JsonService.SerializeObject(new TombstoneData()
                {
                    SelectedGears = _selectedItems.Select(i => i.GearSummary).ToList()
                }, nameof(SaveStateToBundle));
            });
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            this.ExecuteProtected(() =>
            {
                base.OnSerializedDataRestored(bundleKey, serializedParameter);

                _tackleGearSetupState.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);

                // Keys other than TombstoneData need nothing beyond the base and state handling
                // above.
                if (bundleKey == "TombstoneData")
                {
                    // Restore selected gear
                    var tombstoneData = CoreServices.JsonService
                        .DeserializeObject<TombstoneData>(serializedParameter, nameof(OnSerializedDataRestored));

                    // A null result leaves _restoredGears unchanged, so Prepare falls back to the
                    // setup's products.
                    if (tombstoneData != null)
                    {
                        _restoredGears = tombstoneData.SelectedGears;
                    }
                }
            });
        }
    }
}
