/*
 * Builds the short subtitle strings shown on list items: a distance and location line, a fish
 * species label, a gear count and a catch count. Distance is formatted in the user's preferred
 * unit through the injected converter. Every method returns an empty string, never null, when
 * there is nothing to show.
 */
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.ItemViewModelBuilders
{
    public class ItemViewModelBuilderHelper : IItemViewModelBuilderHelper
    {
        private readonly IPreferences _preferences;
        private readonly IDistanceConverter _distanceConverter;

        public ItemViewModelBuilderHelper(IPreferences preferences, IDistanceConverter distanceConverter)
        {
            _preferences = preferences;
            _distanceConverter = distanceConverter;
        }

        public string GetDistanceAndLocationSubtitle(double? distance, LocationInfo locationInfo, bool prioritizeBodyOfWater = true)
        {
            var distanceText = distance != null ? $"{_distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, distance.Value, 1)} away" : string.Empty;
            var locationInfoText = locationInfo?.ToString(LocationInfo.CountryFormat.Flag, LocationInfo.StateFormat.Abbreviation, true, true);
            var bodyOfWaterText = prioritizeBodyOfWater ? locationInfo?.BodyOfWater?.Name : null;
            // The separator depends on the location text even when the body-of-water name replaces
            // it in the output.
            var separator = !string.IsNullOrEmpty(distanceText) && !string.IsNullOrEmpty(locationInfoText) ? " • " : "";

            // A body-of-water name, when prioritized and present, wins over the formatted
            // location.
            return $"{distanceText}{separator}{bodyOfWaterText ?? locationInfoText}";
        }

        public string GetFishSpecies(IEnumerable<IdDescription<string>> fishSpeciesList)
        {
            // Count() runs over the sequence up to twice here.
            if (fishSpeciesList != null && fishSpeciesList.Count() > 1)
                return $"{fishSpeciesList.Count()} Fish Species";

            // A single plain IdDescription that is not IdDescriptionWithPhoto yields an empty
            // string.
            if (fishSpeciesList?.FirstOrDefault() is IdDescriptionWithPhoto<string> fishSpecies)
                return fishSpecies.Description;

            return "";
        }

        public string GetGearUsed(int count)
        {
            // Zero or negative counts give an empty string.
            if (count > 0)
                return $"{count} Gear Used";

            return "";
        }

        public string GetCatchesCount(int? count)
        {
            // Unlike gear, zero is still formatted; only null gives an empty string.
            if (count != null)
                return count.Value.ToCatchesCount();

            return "";
        }
    }
}
