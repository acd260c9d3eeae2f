/*
 * Connects the media outbox's upload events to the progress indicator and the notification banner.
 * Initialize must be called once to subscribe. A batch start remembers the batch and resets
 * progress, item events set the indicator photo, and progress updates are throttled. When the
 * batch finishes, the indicator hides and either an error banner with retry or a success banner
 * with sharing is shown. Every handler catches and logs its own exceptions, so a failure never
 * reaches the outbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Outbox;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Banners;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.Utilities.Threading;
using RenvaRex.Core.ViewModels.Home.Activity;
using MvvmCross.Navigation;

namespace RenvaRex.Core.Utilities.Posting
{
    public class UploadInteraction : IUploadInteraction
    {
        INotificationBanner _notificationBanner;
        ISharingPlugin _sharingPlugin;
        IShareMessageFactory _shareMessageFactory;
        IUploadProgressIndicator _uploadProgressIndicator;
        IMediaOutbox _mediaOutbox;
        ITaskRunner _taskRunner;
        IMvxNavigationService _navigationService;
        ILog _log;

        public UploadInteraction(
            INotificationBanner notificationBanner,
            ISharingPlugin sharingPlugin,
            IShareMessageFactory shareMessageFactory,
            IUploadProgressIndicator uploadProgressIndicator,
            IMediaOutbox mediaOutbox,
            ITaskRunner taskRunner,
            IMvxNavigationService navigationService,
            ILog log
        )
        {
            _notificationBanner = notificationBanner;
            _sharingPlugin = sharingPlugin;
            _shareMessageFactory = shareMessageFactory;
            _uploadProgressIndicator = uploadProgressIndicator;
            _mediaOutbox = mediaOutbox;
            _taskRunner = taskRunner;
            _navigationService = navigationService;
            _log = log;
        }

        /// <summary>
        /// Subscribes only and never unsubscribes, so calling this twice makes each handler run
        /// twice per event.
        /// </summary>
        public void Initialize()
        {
            _mediaOutbox.ProcessStarted += OnOutboxProcessStarted;
            _mediaOutbox.BatchProcessStarted += OnOutboxBatchProcessStarted;
            _mediaOutbox.BatchUploadFinished += OnOutboxBatchUploadCompleted;
            _mediaOutbox.BatchUploadProgress += OnOutboxBatchUploadProgress;
            _mediaOutbox.BatchUploadCancelled += OnOutboxBatchUploadCancelled;
            _mediaOutbox.ItemPreparationStarted += OnOutboxBatchPreparationStarted;
            _mediaOutbox.ItemUploadStarted += OnOutboxItemUploadStarted;
        }

        public void OnOutboxBatchPreparationStarted(MediaOutboxItem item) 
        {
            try
            {
                if (item == null)
                {
                    return;
                }

                // Shows the source photo of the item being prepared as soon as preparation starts.
                _uploadProgressIndicator.Photo = item?.Data?.SourceMedia;
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        public void OnOutboxProcessStarted(bool isManual)
        {
            try
            {
                if (!isManual)
                {
                    return;
                }

                // A manual run hides the previous result banner, such as a failure banner whose
                // retry started this run; automatic runs leave it shown.
                _notificationBanner.Hide(true);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        /// <summary>
        /// The batch in progress, read later by the completion handler and the error banner; it is
        /// cleared only after a successful post.
        /// </summary>
        MediaOutboxBatch _uploadingBatch;

        public void OnOutboxBatchProcessStarted(MediaOutboxBatch batch)
        {
            try
            {
                if (batch == null)
                {
                    return;
                }

                _uploadingBatch = batch;
                
                // Resets the throttle so the first report of the new batch, even 0.02, is shown.
                _lastProgress = 0f;

                // Batches marked to hide progress are still tracked, so their completion banners
                // still appear.
                if (batch.ShouldHideProgress)
                {
                    return;
                }
                
                _uploadProgressIndicator.Show();
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        /// <summary>
        /// Last progress value passed to the indicator; null until the first batch starts, so the
        /// first report then always passes.
        /// </summary>
        float? _lastProgress;

        public void OnOutboxBatchUploadProgress(MediaOutboxItem outboxItem, float progress)
        {
            try
            {
                // Only report progress in steps of 2% and at 100%.
                if (_lastProgress == null || progress >= _lastProgress + 0.02f || progress == 1)
                {
                    // Values above 1 are clamped to 1 and logged, so the indicator never shows
                    // more than 100%.
                    if (progress > 1)
                    {
                        progress = 1;
                        _log.Exception(new Exception("Upload progress is bigger than 100%, something is off"));
                    }
                    
                    // Example: after 0.10 was shown, 0.115 is skipped, 0.12 is shown and becomes
                    // the new baseline, and 1 is always shown even if it is under 2% from the last
                    // value.
                    _lastProgress = progress;
                    _uploadProgressIndicator.Progress = progress;
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        public void OnOutboxBatchUploadCompleted(MediaOutboxBatch batch)
        {
            try
            {
                _uploadProgressIndicator.Hide();         

                // Aborted batches show no banner; only failures that were not aborted offer a
                // retry.
                if (_uploadingBatch.IsFailed && !_uploadingBatch.IsAborted)
                {
                    // Shows the first failed item's photo; retry runs the outbox again as a
                    // non-manual run without waiting for it.
                    ShowErrorNotificationBanner(_uploadingBatch.FirstFailed.Data.SourceMedia, () => _mediaOutbox.Process(false).FireAndForget());
                }
                else if (_uploadingBatch.IsCompleted && _uploadingBatch.IsPost)
                {		
                    // Success only produces a banner for post batches; the photo comes from the
                    // first item, or is null when the batch has none.
                    ShowSuccessNotificationBanner(
                        _uploadingBatch.EntityId,
                        _uploadingBatch.EntityType,
                        _uploadingBatch.Items.FirstOrDefault()?.Data.SourceMedia,
                        _uploadingBatch.ShareAutomaticallyOnFinish
                    ).FireAndForget();

                    // Cleared only on success, so after a failure the batch stays available for
                    // the error banner's data.
                    _uploadingBatch = null;
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        void OnOutboxBatchUploadCancelled(MediaOutboxBatch batch)
        {
            try
            {
                _uploadProgressIndicator.Hide();
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }
        
        public void OnOutboxItemUploadStarted(MediaOutboxItem item)
        {
            try
            {
                if (item == null)
                {
                    return;
                }

                _uploadProgressIndicator.Photo = item.Data.SourceMedia;
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        public async Task ShowSuccessNotificationBanner(string postId, EntityType postType, Media media, bool shareOutsideAutomatically)
        {
            try
            {
                var data = GetData(postId, postType);

                var faRemoteMedia = media;

                // Waits briefly before showing the banner, which gives the progress indicator
                // hidden above time to go away.
                await _taskRunner.Delay(400);

                // Without auto-share the banner offers Share and Skip and the method ends there.
                if (!shareOutsideAutomatically)
                {
                    await _notificationBanner.Show(
                        NotificationBanner.Type.Information,
                        Strings.UploadCompletedTitle.ToUpper(),
                        Strings.UploadCompletedDescription,
                        faRemoteMedia,
                        Strings.Share,
                        () => SharePost(postId, postType),
                        Strings.Skip.ToUpper(),
                        () => _notificationBanner.Hide(true),
                        data
                    );
                    
                    return;
                }

                // With auto-share the banner has no buttons, stays up for three seconds, and then
                // sharing starts.
                await _notificationBanner.Show(
                    NotificationBanner.Type.Information,
                    Strings.UploadCompletedTitle.ToUpper(), 
                    Strings.UploadCompletedDescription,
                    faRemoteMedia,
                    null,
                    null,
                    null,
                    null,
                    data
                );

                await _taskRunner.Delay(3000);

                SharePost(postId, postType);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        void ShowErrorNotificationBanner(Media media, Action retryAction)
        {
            try
            {
                // Data is null when no batch is tracked, so the banner still shows without post
                // identifiers.
                var data = _uploadingBatch != null ? GetData(_uploadingBatch.EntityId, _uploadingBatch.EntityType) : null;

                // Not awaited: the banner is shown in the background while this handler returns.
                _notificationBanner.Show(
                    NotificationBanner.Type.Error,
                    Strings.UploadFailedTitle.ToUpper(),
                    Strings.UploadFaileddDescription,
                    media,
                    Strings.Retry,
                    () =>
                    {
                        // Retry starts first, then the banner hides; the retry run is non-manual,
                        // so OnOutboxProcessStarted does not hide the banner itself.
                        retryAction?.Invoke();
                        _notificationBanner.Hide(true);
                    },
                    Strings.AbortUpload.ToUpper(),
                    () =>
                    {
                        // Abort opens the activity subtab instead of cancelling anything here,
                        // then hides the banner.
                        _navigationService.Navigate<ActivityHomeViewModel, int>((int)RenvaRexSubtabsNavigation.Activity);
                        _notificationBanner.Hide(true);
                    },
                    data
                );
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        void SharePost(string postId, EntityType entityType)
        {
            // Hides the banner before opening the share sheet so both are not on screen together.
            _notificationBanner.Hide(true);
            var shareMessage = _shareMessageFactory.GetMyPostMessage(postId, entityType);
            _sharingPlugin.ShareText(shareMessage.Message);
        }

        Dictionary<string, string> GetData(string postId, EntityType postType)
        {
            // The banner data carries the post id and the entity type name under the keys PostId
            // and PostType.
            return new Dictionary<string, string>() { {"PostId", postId }, {"PostType", postType.ToString()} };
        }
    }
}
