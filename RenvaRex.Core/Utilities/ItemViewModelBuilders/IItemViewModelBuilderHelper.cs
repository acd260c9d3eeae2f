/*
 * Builds display strings for list items: a subtitle from an optional distance and a location, a
 * gear-used count, an optional catch count and a list of fish species.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Utilities.ItemViewModelBuilders
{
    public interface IItemViewModelBuilderHelper
    {
        /// <summary>
        /// prioritizeBodyOfWater defaults to true when callers omit it.
        /// </summary>
        string GetDistanceAndLocationSubtitle(double? distance,
                                              LocationInfo locationInfo,
                                              bool prioritizeBodyOfWater = true);

        string GetGearUsed(int count);

        string GetCatchesCount(int? catchesCount);

        string GetFishSpecies(IEnumerable<IdDescription<string>> fishSpeciesList);
    }
}
