/*
 * Builds the tag lists for the map discovery screen from a tab index. GetTypesTags turns the pin
 * entity types of tabs 0, 4 and 5 into filter tags. GetSortTags yields the sort options for a tab,
 * in a fixed order, with the current sort marked. Each tab from 0 to 7 has its own sort set,
 * though tabs 2 and 3 share one set, and so do tabs 6 and 7.
 */
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Data;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Maps.Utils
{
    public class DiscoveryTagsBuilder : IDiscoveryTagsBuilder
    {
        /// <summary>
        /// Returns a deferred LINQ query, so HasPin and localExcludedTypes are read when the caller
        /// enumerates the result, not when this method returns. A type is Enabled when the settings
        /// have its pin. It is Selected only when it also does not appear in localExcludedTypes, so
        /// a type without a pin shows as disabled and unselected.
        /// </summary>
        public IEnumerable<TagListItem> GetTypesTags(int selectedTabIndex, Models.Maps.MapDataSettings mapDataSettings, List<Enums.EntityType> localExcludedTypes)
        {
            switch (selectedTabIndex)
            {
                case 0:
                    return mapDataSettings.AllPostPins.Select(t => new TagListItem
                    {
                        Id = t.ToString(),
                        Name = t.Pluralize(true),
                        Selected = mapDataSettings.HasPin(t) && !localExcludedTypes.Contains(t),
                        Enabled = mapDataSettings.HasPin(t)
                    });
                case 4:
                    return mapDataSettings.AllAccessPointPins.Select(t => new TagListItem
                    {
                        Id = t.ToString(),
                        Name = t.Pluralize(true),
                        Selected = mapDataSettings.HasPin(t) && !localExcludedTypes.Contains(t),
                        Enabled = mapDataSettings.HasPin(t)
                    });
                case 5:
                    return mapDataSettings.AllUnderwaterStructurePins.Select(t => new TagListItem
                    {
                        Id = t.ToString(),
                        Name = t.Pluralize(true),
                        Selected = mapDataSettings.HasPin(t) && !localExcludedTypes.Contains(t),
                        Enabled = mapDataSettings.HasPin(t)
                    });
                // Any other tab index, including a negative one, gets no type tags.
                default:
                    return Enumerable.Empty<TagListItem>();
            }
        }

        /// <summary>
        /// This is an iterator, so the yield order below is the display order. Tab 4 yields Type,
        /// Alphabetic, Closest, HighestRated. Tab 0 yields MostRecent, SpeciesName, FishWeight,
        /// FishLength, Closest. Tab 1 yields Alphabetic, MostCatches, MostRecentCatches, Closest,
        /// HighestRated. Tabs above 7 yield only Alphabetic, and negative tabs yield nothing.
        /// </summary>
        public IEnumerable<TagListItem> GetSortTags(int selectedTabIndex, DiscoverSort currentSort, Enums.EntityType? entityType)
        {
            if (selectedTabIndex == 4 || selectedTabIndex == 5)
                yield return CreateTag(DiscoverSort.Type, entityType, currentSort);

            if (selectedTabIndex > 0)
                yield return CreateTag(DiscoverSort.Alphabetic, entityType, currentSort);

            if (selectedTabIndex == 1 || selectedTabIndex == 2 || selectedTabIndex == 3)
                yield return CreateTag(DiscoverSort.MostCatches, entityType, currentSort);

            if (selectedTabIndex == 1)
                yield return CreateTag(DiscoverSort.MostRecentCatches, entityType, currentSort);

            if (selectedTabIndex == 0)
            {
                yield return CreateTag(DiscoverSort.MostRecent, entityType, currentSort);
                yield return CreateTag(DiscoverSort.SpeciesName, entityType, currentSort);
                yield return CreateTag(DiscoverSort.FishWeight, entityType, currentSort);
                yield return CreateTag(DiscoverSort.FishLength, entityType, currentSort);
            }

            if (selectedTabIndex == 0 || selectedTabIndex == 1 || selectedTabIndex == 4
                || selectedTabIndex == 5 || selectedTabIndex == 6 || selectedTabIndex == 7)
                yield return CreateTag(DiscoverSort.Closest, entityType, currentSort);

            if (selectedTabIndex == 1 || selectedTabIndex == 4 || selectedTabIndex == 5)
                yield return CreateTag(DiscoverSort.HighestRated, entityType, currentSort);
        }

        /// <summary>
        /// The label comes from GetDisplayName with the entity type, so one sort can read
        /// differently per type. Only the tag whose sort equals currentSort is Selected, and
        /// Enabled is not set here.
        /// </summary>
        private static TagListItem CreateTag(DiscoverSort sort, Enums.EntityType? entityType, DiscoverSort currentSort)
        {
            return new TagListItem
            {
                Id = sort.ToString(),
                Name = sort.GetDisplayName(entityType),
                Selected = currentSort == sort
            };
        }
    }
}
