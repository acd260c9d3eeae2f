using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Outbox;

namespace RenvaRex.Core.Services.MediaUploader;

/// <summary>
/// Queue of media batches uploaded in the background, with events reporting each stage for a batch
/// and its items.
/// </summary>
public interface IMediaOutbox
{
    /// <summary>
    /// Batches still held by the outbox, for callers that list or inspect pending uploads.
    /// </summary>
    List<MediaOutboxBatch> OutboxItems { get; }

    /// <summary>
    /// if true - will dump a lof of debug info to Log
    /// </summary>
    bool Trace { get; set; }

    /// <summary>
    /// Set once Initialize has completed.
    /// </summary>
    bool IsInitialized { get; }
    event Action<bool> ProcessStarted;

    /// <summary>
    /// Preparation events fire before the upload events for the same batch or item.
    /// </summary>
    event Action<MediaOutboxBatch> BatchPreparationStarted;
    event Action BatchPreparationEnded;
    event Action<MediaOutboxBatch> BatchProcessStarted;
    event Action<MediaOutboxBatch> BatchProcessFinished;
    event Action<MediaOutboxItem> ItemPreparationStarted;
    event Action<MediaOutboxItem> ItemPreparationEnded;

    event Action<MediaOutboxBatch> BatchUploadStarted;
    event Action<MediaOutboxBatch> BatchUploadFinished;
    event Action<MediaOutboxBatch> BatchUploadCancelled;
    /// <summary>
    /// Reports upload progress for one item, as a float.
    /// </summary>
    event Action<MediaOutboxItem, float> BatchUploadProgress;
    event Action<MediaOutboxItem> ItemUploadStarted;
    event Action<MediaOutboxItem> ItemUploadCompleted;
    event Action<MediaOutboxItem> ItemUploadFailed;

    /// <summary>
    /// Call before submitting or processing uploads.
    /// </summary>
    Task Initialize();

    /// <summary>
    /// Uploads a list of photos to a given Blob container
    /// </summary>
    Task<int?> SubmitForUpload(
        IEnumerable<Media> mediaList,
        BlobContainers blobContainer,
        string title,
        EntityType entityType,
        string entityId,
        bool shareAutomaticallyOnFinish = false,
        bool shouldHideProgress = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Uploads a single photo to a given Blob container
    /// </summary>
    Task<int?> SubmitForUpload(
        Media media,
        BlobContainers blobContainers,
        string title,
        EntityType entityType,
        string entityId,
        bool shareAutomaticallyOnFinish = false,
        bool shouldHideProgress = false);
    
    /// <summary>
    /// This is very Quick N' Dirty. Does what you ask for, and observes the status of an upload.
    /// Doesn't allow for cancellation.
    /// </summary>
    Task SubmitForUploadAndObserve(
        IEnumerable<Media> mediaList,
        BlobContainers blobContainer,
        string title,
        EntityType entityType,
        string entityId,
        CancellationToken observationCancelation,
        Action onFailed);

    /// <summary>
    /// Call this method when app goes on background
    /// </summary>
    void OnEnteringBackground(TimeSpan? lockThreadFor = null, TimeSpan? pnDelay = null);

    /// <summary>
    /// Call this method when app has completly exited
    /// </summary>
    void OnAppTerminated();

    /// <summary>
    /// Processes all items from outbox
    /// </summary>
    Task Process(bool manual = false);

    /// <summary>
    /// Removes a queued batch, looked up by its batch id.
    /// </summary>
    Task RemoveBatch(string batchId);

    /// <summary>
    /// Checks if any outbox item corresponds to provided item id
    /// </summary>
    bool IsItemPending(string id);

    /// <summary>
    /// Provides an enumeration with all media corresponding to the outbox item queried by the initial media id
    /// </summary>
    IEnumerable<Media> GetPendingMedia(string id);

    /// <summary>
    /// Cancels a pending queue task
    /// </summary>
    void Cancel();
}
