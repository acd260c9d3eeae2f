/*
 * Reports whether an entity, named by id and entity type, is still pending.
 */
using System.Collections.Concurrent;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.Posts;

public interface IPostUploadStatusChecker
{
    bool IsPending(string id, EntityType type);
}
