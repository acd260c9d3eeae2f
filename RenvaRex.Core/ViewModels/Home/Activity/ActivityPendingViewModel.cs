/*
 * Shows the media outbox's pending uploads as a list and lets the user inspect, remove or retry
 * them. RefreshOutboxItemsAsync initializes the outbox service when its OutboxItems is null, turns
 * each outbox batch into one OutboxDisplayItem, replaces Items with a new collection ordered by
 * enqueue date, and hides the retry button when that collection is empty. The list is rebuilt on
 * pull-to-refresh, whenever the view becomes visible, from the refresh command on a background
 * task, and after a manual outbox run in RetryOutbox. Removing a row asks for confirmation first,
 * then drops the batch from the service when the row came from the image outbox, and then removes
 * the row from Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Home.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Strings = RenvaRex.Core.Resources.Strings;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Models.Outbox;
using RenvaRex.Core.Enums;
using System.Collections.ObjectModel;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class ActivityPendingViewModel : BaseViewModel
    {
        /// <summary>
        /// An item with a RetryCount at or above this value is reported as aborted when selected;
        /// OutboxDisplayItem.RetryMessage compares against a literal 10, so changing this constant
        /// does not change that text.
        /// </summary>
        public const int MAX_RETRY_COUNT = 10;
        private readonly IMediaOutbox _mediaOutboxService;

        private ObservableCollection<OutboxDisplayItem> _items;
        private IMvxCommand<OutboxDisplayItem> _outboxItemSelectedCommand;
        private IMvxCommand<OutboxDisplayItem> _removeItemCommand;
        private IMvxCommand _refreshOutboxStatusCommand;
        private IMvxCommand _retryOutboxCommand;

        public IMvxCommand RetryOutboxCommand => _retryOutboxCommand;
        public IMvxCommand RefreshOutboxStatusCommand => _refreshOutboxStatusCommand;
        public IMvxCommand<OutboxDisplayItem> OuboxItemSelectedCommand => _outboxItemSelectedCommand;

        public ObservableCollection<OutboxDisplayItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public string EmptyListMessage
        {
            get => _emptyListMessage;
            set
            {
                _emptyListMessage = value;
                RaisePropertyChanged(() => this.EmptyListMessage);
            }
        }

        string _emptyListMessage = $"You don't have any pending posts.";

        public ActivityPendingViewModel(Services.ICoreServices coreServices, IMediaOutbox mediaOutboxService) : base(coreServices)
		{
            _mediaOutboxService = mediaOutboxService;
            _outboxItemSelectedCommand = new FAMvxCommand<OutboxDisplayItem>(OutboxItemSelected);
            _removeItemCommand = new FAMvxCommand<OutboxDisplayItem>(async t => await RemoveItem(t));
            _refreshOutboxStatusCommand = new FAMvxCommand(RefreshOutboxStatus);
            _retryOutboxCommand = new FAMvxCommand(async () => await RetryOutbox());
            ViewName = "PENDING";

        }

        /// <summary>
        /// RefreshOutboxItemsAsync catches its own exceptions, so IsRefreshing is always reset to
        /// false after it returns.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            IsRefreshing = true;
            await RefreshOutboxItemsAsync();
            IsRefreshing = false;
        }

        private async Task RemoveItem(OutboxDisplayItem item)
        {
            // If the user cancels, neither the outbox service nor Items is changed.
            var confirmCancelResult = await UserInteraction.ShowConfirmCancelAsync(Strings.AreYouSureYouWantToDeleteMedia, Strings.Yes, Strings.Cancel, null, Strings.DeleteMedia);
            if (confirmCancelResult)
            {
                //Only delete from outbox service when item is from the image outbox
                if (item.FromImageOutbox)
                {
                    await _mediaOutboxService.RemoveBatch(item.BatchId);
                }
                Items.Remove(item);
            }
        }

        private void OutboxItemSelected(OutboxDisplayItem displayItem)
        {
            // RetryStatus holds the last failure text and is used as the body of both alerts.
            var errorMessage = displayItem.RetryStatus;
            // Rows that have never failed (RetryCount 0) show no alert when tapped.
            if (displayItem.RetryCount > 0) //retry count greater than 0 because only check if it went wrong
            {
                if (displayItem.RetryCount >= MAX_RETRY_COUNT)
                {
                    //show aborted alert 
                    UserInteraction.ShowAlertSingleOptionAsync(Strings.ItemAborted, errorMessage, "OK");
                }
                else
                {
                    //show retry alert
                    UserInteraction.ShowAlertSingleOptionAsync(string.Format(Strings.ItemRetry, (MAX_RETRY_COUNT + 1) - displayItem.RetryCount), errorMessage, "OK");
                }
            }
        }

        public void RefreshOutboxStatus()
        {
            // Runs the rebuild on a background task and returns at once; failures are only logged
            // inside RefreshOutboxItemsAsync.
            Task.Run(async () => await RefreshOutboxItemsAsync());
        }

        public async Task RetryOutbox()
        {
            // Runs the outbox immediately as a manual attempt, then rebuilds the list so new retry
            // counts and statuses show.
            await _mediaOutboxService.Process(manual: true);
            await RefreshOutboxItemsAsync();
        }

        public async Task RefreshOutboxItemsAsync()
        {
            try
            {
                await EnsureOutboxItemsInitializedAsync();
                var mediaOutboxItem = _mediaOutboxService.OutboxItems;
                Log.Debug($"Media Outbox Counts: {mediaOutboxItem.Count}");
                var items = new List<OutboxDisplayItem>();
                foreach (var item in mediaOutboxItem)
                {
                    // Each outbox batch becomes one row. RetryCount is the highest retry count in
                    // the batch, or 0 for an empty batch. Status and RetryStatus come from the
                    // entry with the most retries, the first such entry when several tie, and are
                    // null when the batch is empty.
                    var outboxItem = new OutboxDisplayItem
                    {
                        Title = item.Title,
                        FromImageOutbox = true, //This is to tell whether we should delete from an outbox service
                        BatchId = item.BatchId,
                        EnqueueDate = item.InsertTimeStamp,
                        RetryCount = item.Items.Any() ?
                                      item.Items.Select(i => i.RetryCount).Max()
                                      : 0,
                        Status = item.Items.OrderByDescending(i => i.RetryCount).FirstOrDefault()?.Status,
                        RetryStatus = item.Items.OrderByDescending(i => i.RetryCount).FirstOrDefault()?.RetryStatus,
                        RecordType = GetPostTypeName(item.EntityType),
                        Action = "Insert",
                    };
                    //add remove item command
                    outboxItem.RemoveItemCommand = new FAMvxCommand(async () => await RemoveItem(outboxItem));

                    items.Add(outboxItem);
                }

                // Assigning a new collection raises one Items change through SetProperty instead
                // of one notification per row; rows are ordered oldest first.
                Items = new ObservableCollection<OutboxDisplayItem>(items.OrderBy(itm => itm.EnqueueDate));
                RetryButtonHidden = (Items.Count == 0);
            }
            catch (Exception ex)
            {
                // On failure the previous Items and RetryButtonHidden values stay in place.
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Post-like types fill Strings.EntityPost with a lowercased localized noun. User,
        /// ProfileImage and CoverImage fill Strings.EntityPhoto with the lowercased enum name, e.g.
        /// ProfileImage gives "profileimage". Any other value yields "photo".
        /// </summary>
        public string GetPostTypeName(EntityType postType) => postType switch
        {
            EntityType.Catch => string.Format(Strings.EntityPost, Strings.Catch.ToLower()),
            EntityType.PhotoPost => string.Format(Strings.EntityPost, Strings.Photo.ToLower()),
            EntityType.Location => string.Format(Strings.EntityPost, Strings.FishingSpot.ToLower()),
            EntityType.Report => string.Format(Strings.EntityPost, Strings.Report.ToLower()),
            EntityType.User => string.Format(Strings.EntityPhoto, postType.ToString().ToLower()),
            EntityType.ProfileImage => string.Format(Strings.EntityPhoto, postType.ToString().ToLower()),
            EntityType.CoverImage => string.Format(Strings.EntityPhoto, postType.ToString().ToLower()),
            _ => "photo"
        };


        private async Task EnsureOutboxItemsInitializedAsync()
        {
            if (_mediaOutboxService.OutboxItems == null)
            {
                await _mediaOutboxService.Initialize();
            }
        }

        private bool _retryButtonHidden = false;

        public bool RetryButtonHidden
        {
            get => _retryButtonHidden;
            set
            {
                _retryButtonHidden = value;
                RaisePropertyChanged(() => this.RetryButtonHidden);
            }
        }

        /// <summary>
        /// The list is rebuilt on every appearance, whatever the launch type.
        /// </summary>
        public override async Task ViewBecameVisibleAsync(LaunchTypes launchType)
        {
            await RefreshOutboxItemsAsync();
        }
    }
}
