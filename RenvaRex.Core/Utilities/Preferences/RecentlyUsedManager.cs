/*
 * Keeps a most-recently-used list for each entity type in preferences: fish species, bodies of
 * water, tackle gear and users. Each call reads the matching preferences list and changes it; for
 * those four types the list is then assigned back, while other entity types read null and store
 * nothing. Add moves an entry to the front, Get returns a capped copy, and Remove drops an entry
 * by id.
 */
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Preferences
{
    public class RecentlyUsedManager : IRecentlyUsedManager
    {
        readonly IPreferences _preferences;
        /// <summary>
        /// Upper bound that Add applies to each stored list.
        /// </summary>
        readonly int MAX_LENGTH = 10;

        public RecentlyUsedManager(IPreferences preferences)
        {
            _preferences = preferences;
        }

        public void Add(string id, string title, string subtitle, Media photo, EntityType entityType)
        {
            var item = new RecentlyUsedEntity
            {
                Id = id,
                Title = title,
                Subtitle = subtitle,
                Photo = photo
            };

            // Unmapped entity types yield null here, and the fresh list built below is then never
            // stored.
            var recentlyUsedItems = entityType switch
            {
                EntityType.FishSpecies => _preferences.RecentlyUsedFishSpecies,
                EntityType.BodyOfWater => _preferences.RecentlyUsedBodiesOfWater,
                EntityType.TackleGear => _preferences.RecentlyUsedTackleGear,
                EntityType.User => _preferences.RecentlyUsedUsers,
                _ => null,
            };
            if (recentlyUsedItems == null)
            {
                recentlyUsedItems = new List<RecentlyUsedEntity>();
            }

            // Entries are matched by Id only. Re-adding an id moves it to the front with the new
            // title, subtitle and photo instead of adding a duplicate.
            var existingItem = recentlyUsedItems.FirstOrDefault(e => e.Id == item.Id);
            if (existingItem != null)
            {
                recentlyUsedItems.Remove(existingItem);
            }

            recentlyUsedItems.Insert(0, item);

            // Each call inserts one entry, so dropping one keeps the count at most 10 as long as
            // it started at most 10. For example, 10 entries plus a new id gives 11, which is
            // trimmed back to 10.
            if (recentlyUsedItems.Count() > MAX_LENGTH)
            {
                recentlyUsedItems.RemoveLast();
            }

            // The list was changed in place and is assigned back through the matching preferences
            // property.
            switch (entityType)
            {
                case EntityType.FishSpecies:
                    _preferences.RecentlyUsedFishSpecies = recentlyUsedItems;
                    return;
                case EntityType.BodyOfWater:
                    _preferences.RecentlyUsedBodiesOfWater = recentlyUsedItems;
                    return;
                case EntityType.TackleGear:
                    _preferences.RecentlyUsedTackleGear = recentlyUsedItems;
                    return;
                case EntityType.User:
                    _preferences.RecentlyUsedUsers = recentlyUsedItems;
                    return;
            }
        }

        /// <summary>
        /// Returns null both for an unmapped type and for a list that was never stored. Otherwise
        /// it returns a new list of at most max entries taken from the front, newest first.
        /// </summary>
        public IList<RecentlyUsedEntity> Get(EntityType entityType, int max = 10)
        {
            IList<RecentlyUsedEntity> items = entityType switch
            {
                EntityType.FishSpecies => _preferences.RecentlyUsedFishSpecies,
                EntityType.BodyOfWater => _preferences.RecentlyUsedBodiesOfWater,
                EntityType.TackleGear => _preferences.RecentlyUsedTackleGear,
                EntityType.User => _preferences.RecentlyUsedUsers,
                _ => null,
            };
            if (items == null) return null;

            return items.Take(max).ToList();
        }

        public void Remove(string id, EntityType entityType)
        {
            IList<RecentlyUsedEntity> items = null;
            switch (entityType)
            {
                case EntityType.FishSpecies:
                    items = _preferences.RecentlyUsedFishSpecies;
                    break;
                case EntityType.BodyOfWater:
                    items = _preferences.RecentlyUsedBodiesOfWater;
                    break;
                case EntityType.TackleGear:
                    items = _preferences.RecentlyUsedTackleGear;
                    break;
                case EntityType.User:
                    items = _preferences.RecentlyUsedUsers;
                    break;
            }
            if (items == null)
            {
                items = new List<RecentlyUsedEntity>();
            }

            // Only the first entry with this id is removed. An unknown id leaves the list
            // unchanged, but the list is still assigned back.
            var existingItem = items.FirstOrDefault(e => e.Id == id);
            if (existingItem != null)
            {
                items.Remove(existingItem);
            }


            switch (entityType)
            {
                case EntityType.FishSpecies:
                    _preferences.RecentlyUsedFishSpecies = items;
                    return;
                case EntityType.BodyOfWater:
                    _preferences.RecentlyUsedBodiesOfWater = items;
                    return;
                case EntityType.TackleGear:
                    _preferences.RecentlyUsedTackleGear = items;
                    return;
                case EntityType.User:
                    _preferences.RecentlyUsedUsers = items;
                    return;
            }
        }
    }
}
