/*
 * A tackle-box list in multi-pick mode, used as the gear step of post creation, or as a picker
 * when PickerMode is set. Prepare seeds the selection from the post's current gear. The selector
 * component, initialized with this view model before the base Initialize, handles taps and product
 * or tackle-box messages. After each of these, UpdatePostGear copies the selection onto the post.
 * Continue writes the selection once more, then either closes with true or asks the flow service
 * for the step after Gear.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Post.Utils;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
    /// <summary>
    /// Gear step of a catch: a multi-pick list of the user's tackle box. Every selection change is
    /// written to the catch's used gear; Continue closes the picker or moves to the next step.
    /// </summary>
    public class PostGearSelectionViewModel : TackleBoxBaseViewModel,
        IMvxViewModel<PostCreationParameters, BooleanResult>,
        ITackleGearProductSelectableListViewModel
    {
        private readonly ITackleGearProductsSelectorComponent _tackleGearProductsSelectorComponent;
        private readonly IPostCreationFlowService _postCreationFlowService;
        private readonly IPostCreationState _postState;
        /// <summary>
        /// From Prepare's parameter; null parameters mean false, which is the step-by-step flow.
        /// </summary>
        private bool _pickerMode;

        protected override bool HasSetups => false;

        public IMvxAsyncCommand ContinueCommand { get; }

        public PostGearSelectionViewModel(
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
            ITackleGearSetupState tackleGearSetupState,
            IPostCreationFlowService postCreationFlowService,
            IPostCreationState postState,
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
            _postCreationFlowService = postCreationFlowService;
            _postState = postState;

            ContinueCommand = new FAMvxAsyncCommand(ContinueAsync);
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Log a Catch - Gear";
        }

        public void Prepare(PostCreationParameters parameter)
        {
            // Missing parameters mean the normal flow rather than picker mode.
            _pickerMode = parameter?.PickerMode ?? false;
            // MultiPick allows several items to be selected at once.
            ListMode = ListMode.MultiPick;

            // The catch's gear starts out selected.
            Prepare(new SelectionParameters
            {
                SelectedEntities = _postState.Post?.UsedTackleGear?.ToList() ?? new List<GearSummary>()
            });
        }

        public override Task Initialize()
        {
            // The component is tied to this list before the base initialization runs; later taps
            // and messages are passed to it.
            _tackleGearProductsSelectorComponent.Init(this);
            return base.Initialize();
        }

        protected override string GetViewName() => Strings.Gear;

        protected override GearSummaryItemViewModel BuildProductItem(UserTackleBoxSummaryModel userGear)
        {
            var item = base.BuildProductItem(userGear);
            // Items are matched by gear id, so an item rebuilt from new data still shows as
            // selected.
            item.IsSelected = _selectedItems.Any(c => c.GearSummary.Id == item.GearSummary.Id);
            return item;
        }

        protected override Task ItemSelected(IFAItem item)
            => ExecuteProtected(async () =>
            {
                // The component updates the selection first; the post is written from that updated
                // selection.
                await _tackleGearProductsSelectorComponent.ItemSelected(item as ITackleGearItemViewModel);
                UpdatePostGear();
            });

        protected override Task OnProductMessageReceived(TackleGearProductMessage message)
            => ExecuteProtected(async () =>
            {
                await _tackleGearProductsSelectorComponent.OnProductMessageReceived(message);
                // A product change can alter the selection, so the post's gear is copied again.
                UpdatePostGear();
            });

        protected override Task OnMyTackleBoxChanged(MyTackleBoxChangedMessage message)
            => ExecuteProtected(async () =>
            {
                await _tackleGearProductsSelectorComponent.OnMyTackleBoxChanged(message);
                // A change to the tackle box can also change the selection, so the post is updated
                // here too.
                UpdatePostGear();
            });

        private void UpdatePostGear()
        {
            if (_postState.Post != null)
            {
                // The whole list is replaced each time, so a deselected item drops off the post at
                // once. With no post, nothing is written.
                _postState.Post.UsedTackleGear = SelectedItems.Select(i => i.GearSummary).ToList();
            }
        }

        private Task ContinueAsync()
            => ExecuteProtected(async () =>
            {
                // Written again on leaving, so the post matches SelectedItems whichever way the
                // screen is left through Continue.
                UpdatePostGear();
                if (_pickerMode)
                {
                    // In picker mode the screen closes with true as its result instead of moving
                    // the flow on.
                    await NavigationService.Close(this, true);
                }
                else
                {
                    // Otherwise the flow service chooses the step that follows Gear.
                    await _postCreationFlowService.NavigateToNextStep(PostCreationStep.Gear);
                }
            });

        /// <summary>
        /// Carries the catch's gear as the starting selection for the base list's Prepare.
        /// </summary>
        public class SelectionParameters : ISelectedItemsParameters
        {
            public IReadOnlyList<GearSummary> SelectedEntities { get; set; }
        }
    }
}
