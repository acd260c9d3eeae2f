/*
 * Holds the list of outbox batches, with async init and persist calls and a source of serial
 * numbers.
 */
using RenvaRex.Core.Models.Outbox;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IMediaOutboxRepository
{
    Task InitAsync();

    List<MediaOutboxBatch> Items { get; }

    Task PersistAsync();

    int GetNextSerialNumber();
}
