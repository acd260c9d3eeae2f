/*
 * Receives upload lifecycle callbacks for media outbox items and batches, and shows a success
 * banner for a post with its media. The callbacks cover batch preparation, batch processing,
 * per-item upload start, per-item progress and batch completion.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Outbox;

namespace RenvaRex.Core.Utilities.Posting;

public interface IUploadInteraction
{
    void Initialize();
    Task ShowSuccessNotificationBanner(string postId, EntityType postType, Media media, bool shareOutsideAutomatically);

    void OnOutboxBatchPreparationStarted(MediaOutboxItem item);
    void OnOutboxBatchProcessStarted(MediaOutboxBatch batch);
    void OnOutboxBatchUploadCompleted(MediaOutboxBatch batch);
    /// <summary>
    /// Progress is reported per outbox item as a float; this contract does not fix its range.
    /// </summary>
    void OnOutboxBatchUploadProgress(MediaOutboxItem outboxItem, float progress);
    void OnOutboxItemUploadStarted(MediaOutboxItem outboxItem);
}
