/*
 * Keeps the outbox as an in-memory list of batches guarded by _sync: Enqueue adds a batch under
 * the lock, and Process starts or joins a single run of ProcessQueue, which walks a snapshot of
 * the list and hands each batch to ProcessBatch. Each run has its own CancellationTokenSource,
 * which Cancel and OnAppTerminated trip; a cancelled batch is marked aborted and stays queued.
 * Items already uploaded keep their Uploaded status, so a later run sends only the rest of a
 * batch.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Outbox;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services.MediaUploader;

/// <summary>
/// The media outbox: each submission becomes a batch (one serial number for its items) queued in
/// memory and uploaded in the background, one item at a time, through the media uploader, with
/// an event for each stage. A batch leaves the queue once all its items are up; a failed item
/// keeps its batch queued (marked failed) until Process runs again.
/// </summary>
public class MediaOutboxQueue : IMediaOutbox
{
    private readonly IMediaUploader _mediaUploader;
    private readonly ILog _log;
    /// <summary>
    /// Guards OutboxItems, _lastSerialNumber and the start of a run.
    /// </summary>
    private readonly object _sync = new();
    /// <summary>
    /// Starts at 0, so the first batch gets serial number 1.
    /// </summary>
    private int _lastSerialNumber;
    private Task _processing;
    private CancellationTokenSource _processCancellation;

    public MediaOutboxQueue(IMediaUploader mediaUploader, ILog log)
    {
        _mediaUploader = mediaUploader;
        _log = log;
    }

    /// <summary>
    /// Null until Initialize; Enqueue and ProcessQueue call Initialize first, so they never see it
    /// null.
    /// </summary>
    public List<MediaOutboxBatch> OutboxItems { get; private set; }

    public bool Trace { get; set; }

    public bool IsInitialized => OutboxItems != null;

    public event Action<bool> ProcessStarted;
    public event Action<MediaOutboxBatch> BatchPreparationStarted;
    public event Action BatchPreparationEnded;
    public event Action<MediaOutboxBatch> BatchProcessStarted;
    public event Action<MediaOutboxBatch> BatchProcessFinished;
    public event Action<MediaOutboxItem> ItemPreparationStarted;
    public event Action<MediaOutboxItem> ItemPreparationEnded;
    public event Action<MediaOutboxBatch> BatchUploadStarted;
    public event Action<MediaOutboxBatch> BatchUploadFinished;
    public event Action<MediaOutboxBatch> BatchUploadCancelled;
    public event Action<MediaOutboxItem, float> BatchUploadProgress;
    public event Action<MediaOutboxItem> ItemUploadStarted;
    public event Action<MediaOutboxItem> ItemUploadCompleted;
    public event Action<MediaOutboxItem> ItemUploadFailed;

    public Task Initialize()
    {
        OutboxItems ??= new List<MediaOutboxBatch>();
        return Task.CompletedTask;
    }

    public async Task<int?> SubmitForUpload(IEnumerable<Media> mediaList, BlobContainers blobContainer, string title, EntityType entityType, string entityId,
        bool shareAutomaticallyOnFinish = false, bool shouldHideProgress = false, CancellationToken cancellationToken = default)
    {
        var batch = await Enqueue(mediaList, blobContainer, title, entityType, entityId, shareAutomaticallyOnFinish, shouldHideProgress);
        if (batch == null)
        {
            return null;
        }

        // The caller gets the serial number before any upload event, so it can subscribe first.
        Task.Run(() => Process()).FireAndForget(e => _log.Exception(e));
        // Enqueue returns null for an empty list, so Items has at least one element here, and all
        // items share the batch's serial number.
        return batch.Items[0].SerialNumber;
    }

    public Task<int?> SubmitForUpload(Media media, BlobContainers blobContainers, string title, EntityType entityType, string entityId,
        bool shareAutomaticallyOnFinish = false, bool shouldHideProgress = false)
    {
        return SubmitForUpload(new[] { media }, blobContainers, title, entityType, entityId, shareAutomaticallyOnFinish, shouldHideProgress);
    }

    public async Task SubmitForUploadAndObserve(IEnumerable<Media> mediaList, BlobContainers blobContainer, string title, EntityType entityType, string entityId,
        CancellationToken observationCancelation, Action onFailed)
    {
        var batch = await Enqueue(mediaList, blobContainer, title, entityType, entityId, false, false);
        if (batch == null)
        {
            return;
        }

        // RunContinuationsAsynchronously keeps the code after the await from running inline on the
        // thread that raises the upload event.
        var finished = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        void onFinished(MediaOutboxBatch b)
        {
            if (b == batch)
            {
                // True only for a batch that ended neither failed nor aborted; events for other
                // batches are ignored by the reference check.
                finished.TrySetResult(!b.IsFailed && !b.IsAborted);
            }
        }

        // Both handlers are attached before the run starts, so a batch that finishes at once is
        // not missed.
        BatchUploadFinished += onFinished;
        BatchUploadCancelled += onFinished;
        try
        {
            // Cancelling the observation only ends the wait, through the exception caught below;
            // the upload goes on, since this token is not passed to Process.
            using (observationCancelation.Register(() => finished.TrySetCanceled()))
            {
                Task.Run(() => Process()).FireAndForget(e => _log.Exception(e));
                if (!await finished.Task)
                {
                    onFailed?.Invoke();
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            BatchUploadFinished -= onFinished;
            BatchUploadCancelled -= onFinished;
        }
    }

    /// <summary>
    /// Uploads go on in the process while the app is in the background; nothing to hand over here.
    /// </summary>
    public void OnEnteringBackground(TimeSpan? lockThreadFor = null, TimeSpan? pnDelay = null)
    {
        Log("Entering background with {0} batches queued", OutboxItems?.Count ?? 0);
    }

    public void OnAppTerminated()
    {
        // Trips the current run's token; batches not yet uploaded stay in OutboxItems.
        Cancel();
    }

    /// <summary>
    /// A call while the queue is being processed joins that run.
    /// </summary>
    public Task Process(bool manual = false)
    {
        lock (_sync)
        {
            // Only one run exists at a time: a new token source and run are made only when none is
            // running.
            if (_processing == null || _processing.IsCompleted)
            {
                _processCancellation = new CancellationTokenSource();
                _processing = ProcessQueue(manual, _processCancellation.Token);
            }

            return _processing;
        }
    }

    public Task RemoveBatch(string batchId)
    {
        lock (_sync)
        {
            // A run already in progress works on its own snapshot, so it may still upload a batch
            // removed here.
            OutboxItems?.RemoveAll(b => b.BatchId == batchId);
        }

        return Task.CompletedTask;
    }

    public bool IsItemPending(string id)
    {
        lock (_sync)
        {
            // Matches on the batch's EntityId only, so failed and aborted batches, which stay
            // queued, still count as pending.
            return OutboxItems?.Any(b => b.EntityId == id) == true;
        }
    }

    public IEnumerable<Media> GetPendingMedia(string id)
    {
        lock (_sync)
        {
            // A batch matches by its entity id or by any item's source media id, and then all its
            // media are returned; ToList runs inside the lock.
            return OutboxItems?
                .Where(b => b.EntityId == id || b.Items.Any(i => i.Data?.SourceMedia?.Id == id))
                .SelectMany(b => b.Items.Select(i => i.Data?.SourceMedia))
                .ToList() ?? new List<Media>();
        }
    }

    public void Cancel()
    {
        _processCancellation?.Cancel();
    }

    private async Task<MediaOutboxBatch> Enqueue(IEnumerable<Media> mediaList, BlobContainers blobContainer, string title, EntityType entityType, string entityId,
        bool shareAutomaticallyOnFinish, bool shouldHideProgress)
    {
        // Null entries are dropped: [null, photo] queues one item, and a null or all-null list
        // queues nothing and gives null.
        var media = mediaList?.Where(m => m != null).ToList();
        if (media == null || media.Count == 0)
        {
            return null;
        }

        await Initialize();

        lock (_sync)
        {
            var serialNumber = ++_lastSerialNumber;
            var batch = new MediaOutboxBatch
            {
                BatchId = Guid.NewGuid().ToString(),
                Title = title,
                InsertTimeStamp = DateTime.UtcNow,
                EntityId = entityId,
                EntityType = entityType,
                ShareAutomaticallyOnFinish = shareAutomaticallyOnFinish,
                ShouldHideProgress = shouldHideProgress,
                IsPost = entityType is EntityType.Catch or EntityType.Report or EntityType.PhotoPost or EntityType.Location,
                Items = media.Select(m => new MediaOutboxItem
                {
                    SerialNumber = serialNumber,
                    Data = new MediaOutboxItemData { SourceMedia = m, BlobContainer = blobContainer, EntityId = entityId },
                }).ToList(),
            };
            OutboxItems.Add(batch);
            Log("Queued batch {0} ({1} items) for {2} {3}", batch.BatchId, batch.Items.Count, entityType, entityId);
            return batch;
        }
    }

    private async Task ProcessQueue(bool manual, CancellationToken cancellationToken)
    {
        await Initialize();
        ProcessStarted?.Invoke(manual);

        List<MediaOutboxBatch> batches;
        lock (_sync)
        {
            // The copy lets batches change while the run awaits uploads; a batch enqueued after
            // this point waits for the next run.
            batches = OutboxItems.ToList();
        }

        foreach (var batch in batches)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                break;
            }

            await ProcessBatch(batch, cancellationToken);
        }
    }

    private async Task ProcessBatch(MediaOutboxBatch batch, CancellationToken cancellationToken)
    {
        BatchProcessStarted?.Invoke(batch);
        // Cleared so a batch that failed before is retried with a clean state.
        batch.IsFailed = false;
        batch.FirstFailed = null;

        BatchPreparationStarted?.Invoke(batch);
        // Items without the Uploaded status are sent, so a batch whose second of three items
        // failed sends the second and third again.
        var pending = batch.Items.Where(i => i.Status != MediaOutboxItemStatus.Uploaded).ToList();
        foreach (var item in pending)
        {
            // Preparation only raises these two events for each pending item; nothing is done
            // between them.
            ItemPreparationStarted?.Invoke(item);
            ItemPreparationEnded?.Invoke(item);
        }
        BatchPreparationEnded?.Invoke();

        BatchUploadStarted?.Invoke(batch);
        foreach (var item in pending)
        {
            try
            {
                ItemUploadStarted?.Invoke(item);
                await _mediaUploader.Upload(item, cancellationToken, progress => BatchUploadProgress?.Invoke(item, progress));
                item.Status = MediaOutboxItemStatus.Uploaded;
                ItemUploadCompleted?.Invoke(item);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Only a cancellation of this run's token lands here; any other
                // OperationCanceledException counts as a failure below. BatchUploadFinished is not
                // raised.
                batch.IsAborted = true;
                Log("Batch {0} cancelled", batch.BatchId);
                BatchUploadCancelled?.Invoke(batch);
                BatchProcessFinished?.Invoke(batch);
                return;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                // The failed item stops the batch: later items are not tried until the next run,
                // and the batch stays queued.
                item.RetryCount++;
                item.Status = MediaOutboxItemStatus.Failed;
                batch.IsFailed = true;
                batch.FirstFailed = item;
                ItemUploadFailed?.Invoke(item);
                break;
            }
        }

        // Only a batch with no failed item is marked completed and leaves the queue.
        if (!batch.IsFailed)
        {
            batch.IsCompleted = true;
            lock (_sync)
            {
                OutboxItems.Remove(batch);
            }
        }

        Log("Batch {0} finished: {1}", batch.BatchId, batch.IsFailed ? "failed" : "uploaded");
        // Raised for both completed and failed batches; the observer reads IsFailed to tell them
        // apart.
        BatchUploadFinished?.Invoke(batch);
        BatchProcessFinished?.Invoke(batch);
    }

    private void Log(string format, params object[] args)
    {
        if (Trace)
        {
            _log.Debug(string.Format(format, args));
        }
    }

    /// <summary>
    /// The values an item's Status takes.
    /// </summary>
    private static class MediaOutboxItemStatus
    {
        /// <summary>
        /// Status is a string; an item whose Status is null or anything but Uploaded counts as
        /// pending.
        /// </summary>
        public const string Uploaded = "Uploaded";
        public const string Failed = "Failed";
    }
}
