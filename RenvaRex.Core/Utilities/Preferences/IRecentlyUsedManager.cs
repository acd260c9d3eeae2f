/*
 * Keeps recently used entities per entity type: adds them with a title, subtitle and photo,
 * removes them by id, and reads back a list.
 */
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Preferences;

public interface IRecentlyUsedManager
{
    void Add(string id, string title, string subtitle, Media photo, EntityType entityType);
    void Remove(string id, EntityType entityType);

    /// <summary>
    /// max defaults to 10 when not passed.
    /// </summary>
    IList<RecentlyUsedEntity> Get(EntityType entityType, int max = 10);
}
