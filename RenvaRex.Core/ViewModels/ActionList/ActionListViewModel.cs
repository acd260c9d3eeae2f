/*
 * Shows a paged list tied to one entity, where the data source, header, empty message, row taps
 * and row action all come from a component chosen by Mode. Prepare stores the entity and builds
 * that component. Initialize then shows a single placeholder, hands the component this view model
 * and loads the first page. Each later page is requested with the pagination token kept from the
 * previous page, and a refresh cancels the linked token source, clears the token and starts over.
 * Review messages update matching rows in place, and the parameters are saved to and restored from
 * the state bundle under one key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.ActionList.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.ActionList
{
    public class ActionListViewModel : FAListViewModel,
        IMvxViewModel<ActionListViewModel.Parameters>
    {
        #region fields

        /// <summary>
        /// The serialized Parameters are stored under this single key, and OnSerializedDataRestored
        /// matches on the same key.
        /// </summary>
        private const string BundleKey = "ActionListViewModelBundleKey";
        protected override IList<string> BundleKeys { get; set; } = new List<string> {ActionListViewModel.BundleKey};
        
        private Mode _mode;

        private IActionListViewModelComponent _actionListViewModelComponent;
        private readonly IActionListViewModelComponentFactory _followableListViewModelComponentFactory;
        private readonly IReviewSummaryUpdater _reviewSummaryUpdater;
        /// <summary>
        /// Kept in a field because disposing the token ends the subscription; ViewDestroy disposes
        /// it only when the view is finishing.
        /// </summary>
        private MvxSubscriptionToken _reviewMessageToken;
        #endregion

        #region properties

        public IMessageViewModelComponent MessageViewModelComponent { get; set; }

        public string EntityId { get; set; }
        
        public string EntityName { get; set; }

        /// <summary>
        /// Handed to the list item builder for each row, as the anglers component shows; it runs
        /// FollowAsync, which passes the row to the current component.
        /// </summary>
        public IMvxAsyncCommand<FAListDataItem> ActionCommand { get; }

        public Mode ViewModelMode => _mode;

        #endregion


        #region constructor and setup

        public ActionListViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IMessageViewModelComponent messageViewModelComponent,
            IActionListViewModelComponentFactory actionListViewModelComponentFactory,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent, 
            IReviewSummaryUpdater reviewSummaryUpdater)
            :
            base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            MessageViewModelComponent = messageViewModelComponent;
            ActionCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);
            _followableListViewModelComponentFactory = actionListViewModelComponentFactory;
            _reviewSummaryUpdater = reviewSummaryUpdater;

            // The subscription starts in the constructor, so a review message can arrive before
            // Prepare has built the component; OnReviewMessage checks for a null component.
            _reviewMessageToken = Messenger.SubscribeOnMainThread<ReviewMessage>(OnReviewMessage);
        }

        /// <summary>
        /// Must run before Initialize, because Initialize uses the component created here without a
        /// null check; a bundle restore calls it again through OnSerializedDataRestored.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            EntityId = parameter.EntityId;
            EntityName = parameter.EntityName;

            _mode = parameter.Mode;
            _actionListViewModelComponent = _followableListViewModelComponentFactory.Create(_mode);

            // Tracking is on only when a view name was given; a null or empty name, as after a
            // bundle restore that does not save it, turns tracking off.
            ViewNameForScreenTracking = parameter?.ViewNameForScreenTracking;
            ShouldTrackScreenView = !string.IsNullOrEmpty(ViewNameForScreenTracking);
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();

                // Linked to AliveToken, so ending the view model's life also cancels loads;
                // ReloadDataAsync replaces this source with a new one.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                // A lone placeholder is shown while the first page loads, and LoadDataAsync's
                // placeholder predicate later matches it.
                await Items.SwitchToAsync(new List<IFAItem> {new FAListPlaceholderItem()},
                    _cancellationTokenSource.Token);

                MessageViewModelComponent.Initialize(this);

                // The component needs this view model before ViewName is read or any page is
                // fetched, because its methods read EntityId, EntityName, ActionCommand and the
                // message component from it.
                _actionListViewModelComponent.Initialize(this);
                ViewName = (AttributedText) _actionListViewModelComponent.ViewName;

                await LoadDataAsync();
            }
            catch (Exception ex)
            {
                // Any failure during setup, including a failed first page, is logged and shown
                // through the message component instead of escaping.
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            try
            {
                base.ViewDestroy(viewFinishing);

                // The component and the review subscription are released only when the view is
                // finishing, so a recreated view keeps reacting to messages.
                if (viewFinishing)
                {
                    _actionListViewModelComponent?.Dispose();
                    _reviewMessageToken?.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        #endregion

        #region Events

        protected override async Task ShowDetail(FAListDataItem item)
        {
            try
            {
                // Only the id is passed; the anglers component looks it up in its own model list.
                await _actionListViewModelComponent.ItemSelectedAsync(item.Id);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                UserInteraction.LowPriorityAlert(Strings.Common_GeneralServerError);
            }
        }

        private async Task FollowAsync(FAListDataItem item)
        {
            try
            {
                await _actionListViewModelComponent.ItemActionExecutedAsync(item);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                UserInteraction.LowPriorityAlert(Strings.Common_GeneralServerError);
            }
        }

        #endregion

        #region data loading

        private async Task LoadDataAsync()
        {
            MessageViewModelComponent.ShowMessage = false;

            // Captured once so the whole call checks the same source, even if ReloadDataAsync
            // swaps in a new one while a page is awaited.
            var cancellationToken = _cancellationTokenSource.Token;

            // Exceptions that are not caused by cancellation reach the caller: Initialize and
            // RefreshAsync show them, and RequestMoreData runs this method through
            // ExecuteProtected.
            IDataPage page;
            try
            {
                page = await _actionListViewModelComponent.GetPageAsync(_paginationToken, cancellationToken);
            }
            catch (Exception) when (cancellationToken.IsCancellationRequested)
            {
                // A load superseded by a reload ends quietly instead of showing an error.
                return;
            }

            // The token and the page's items are dropped once the linked source reports
            // cancellation.
            if (cancellationToken.IsCancellationRequested) return;

            _paginationToken = page.PaginationToken;

            // A null or empty token marks the last page. For example, a page returning the token
            // "abc" keeps paging, while a page returning null ends it and gets no trailing
            // placeholder.
            ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

            // Only an empty first page counts as an empty list; an empty later page just adds no
            // rows.
            if (page.IsFirst && page.IsEmpty)
            {
                _actionListViewModelComponent.ShowEmptyMessage();
            }

            // ShowMessage was cleared at the start of this call, so it is true here only if
            // something during the call, such as ShowEmptyMessage, turned it on; in that case no
            // rows are added.
            if (!MessageViewModelComponent.ShowMessage)
            {
                var newItems = _actionListViewModelComponent.BuildListItemsFromPage(page);

                // The header goes above the first page's rows only, so later pages do not repeat
                // it.
                if (page.IsFirst)
                {
                    var headerItem = _actionListViewModelComponent.GetHeader();
                    if (headerItem != null)
                    {
                        newItems.Insert(0, headerItem);
                    }
                }

                // A trailing placeholder is appended while more pages remain.
                if (!ReachedDataEnd)
                {
                    newItems.Add(new FAListPlaceholderItem());
                }

                // The predicate matches placeholder items, such as the one added by Initialize,
                // ReloadDataAsync or the previous page; the token lets a reload cancel this add.
                await Items.AddRangeAsync(newItems, cancellationToken,
                    i => i is FAListPlaceholderItem);
            }
        }

        protected virtual async Task ReloadDataAsync()
        {
            // The order matters. The old source is cancelled before it is disposed, so a load
            // still awaiting it ends quietly through LoadDataAsync's cancellation checks. A fresh
            // source is then made before the list is reset.
            _paginationToken = null;

            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();

            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            // The list is replaced by one placeholder before loading again from the first page.
            await Items.SwitchToAsync(new List<IFAItem> {new FAListPlaceholderItem()},
                _cancellationTokenSource.Token);

            await LoadDataAsync();
        }

        protected override async Task RefreshAsync()
        {
            try
            {
                // Set before reloading and cleared in finally, so it resets even when the reload
                // throws.
                IsRefreshing = true;

                await ReloadDataAsync();
            }
            catch (Exception ex)
            {
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            // Uses the view model's own linked token source rather than the token passed in, so a
            // refresh cancels this load.
            return ExecuteProtected(async () => { await LoadDataAsync(); });
        }

        #endregion

        #region cross-navigation and state restoration

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Only EntityId, EntityName and Mode are saved; ViewNameForScreenTracking is not
            // saved.
            bundle.Data[ActionListViewModel.BundleKey] = CoreServices.JsonService.SerializeObject(
                new Parameters {EntityId = EntityId, EntityName = EntityName, Mode = _mode});
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == ActionListViewModel.BundleKey)
            {
                var parameter = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);

                // Restoring reruns Prepare, which also builds a new component for the saved mode.
                Prepare(parameter);
            }
        }

        #endregion

        /// <summary>
        /// BodiesOfWaterForSpecies accepts BodyOfWater reviews, the two species modes accept
        /// FishSpecies reviews, and PageFollowers accepts none. For example, SpeciesForTackleGear
        /// with a FishSpecies review returns true, but with a BodyOfWater review it returns false.
        /// </summary>
        private bool ShouldHandleReview(EntityType entityTypeOfReview)
        {
            if (ViewModelMode == Mode.BodiesOfWaterForSpecies 
                && entityTypeOfReview == EntityType.BodyOfWater)
            {
                return true;
            }
            
            if (entityTypeOfReview == EntityType.FishSpecies
                && ( ViewModelMode == Mode.SpeciesForBodyOfWater 
                     || ViewModelMode == Mode.SpeciesForTackleGear))
            {
                return true;
            }

            return false;
        }

        private void OnReviewMessage(ReviewMessage message)
        {
            this.ExecuteProtected(() =>
            {
                if (!ShouldHandleReview(message.EntityType) || _actionListViewModelComponent == null)
                {
                    return;
                }

                var entity = _actionListViewModelComponent.GetModelById(message.EntityId) as IReviewEnabledEntity;

                // Both a visible row with the message's id and a review-enabled model from the
                // component are required. The model's review summary is updated first, and the row
                // is then refreshed from that model.
                if (this.Items?.FirstOrDefault(i => (i as FAListDataItem)?.Id == message.EntityId)
                    is FAListDataItem item && entity != null)
                {
                    _reviewSummaryUpdater.Update(entity, message);
                    _actionListViewModelComponent.UpdateItemFromModel(item, entity);
                }
            });
        }


        #region parameter classes

        /// <summary>
        /// Selects the component that ActionListViewModelComponentFactory.Create builds and which
        /// review messages are handled.
        /// </summary>
        public enum Mode
        {
            PageFollowers,
            SpeciesForBodyOfWater,
            SpeciesForTackleGear,
            BodiesOfWaterForSpecies
        }

        public class Parameters
        {
            public Mode Mode { get; set; }
            public string EntityId { get; set; }
            public string EntityName { get; set; }

            public string ViewNameForScreenTracking { get; set; }
        }

        #endregion
    }
}
