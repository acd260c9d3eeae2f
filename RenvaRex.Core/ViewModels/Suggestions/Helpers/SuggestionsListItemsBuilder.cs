/*
 * Turns suggestion search results into list items by matching on the model's runtime type, then
 * fills in each item's subtitle, or its location and distance text. Models of any other type
 * produce null. The subtitle builders are static string formatters; only the body-of-water
 * distance uses the injected distance converter and user preferences.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Comments.Data;

namespace RenvaRex.Core.ViewModels.Suggestions.Helpers
{
    public class SuggestionsListItemsBuilder : ISuggestionsListItemsBuilder
    {
        private readonly IDistanceConverter _distanceConverter;
        private readonly IPreferences _preferences;

        public SuggestionsListItemsBuilder(IPreferences preferences, IDistanceConverter distanceConverter)
        {
            _distanceConverter = distanceConverter;
            _preferences = preferences;
        }

        public ISuggestionListItem BuildListItem(SuggestionModel model)
        {
            return model switch
            {
                UserEntitySuggestionSearchItem userSuggestion => new UserSuggestionListItem(userSuggestion) { Subtitle = BuildAnglerSubtitle(userSuggestion) },
                GroupEntitySuggestionSearchItem g => new GroupSuggestionListItem(g) { Subtitle = BuildGroupSubtitle(g) },
                PageEntitySuggestionSearchItem p => new PageSuggestionListItem(p) { Subtitle = BuildGroupPageSubtitle(p) },
                FishSpeciesEntitySuggestionSearchItem fishSpeciesSuggestion => new FishSpeciesSuggestionListItem(fishSpeciesSuggestion) { FishSubtitle = BuildFishSpeciesSubtitle(fishSpeciesSuggestion) },
                BodyOfWaterEntitySuggestionSearchItem bodySuggestion => new BodyOfWaterSuggestionListItem(bodySuggestion)
                {
                    LocationAsString = bodySuggestion.LocationInfo?.ToString(LocationInfo.CountryFormat.Flag, LocationInfo.StateFormat.FullName, true, true),
                    DistanceAsString = BuildBodyOfWaterDistance(bodySuggestion)
                },
                _ => null
            };
        }

        /// <summary>
        /// Yields "Page" alone or "Page • service", with a non-breaking space keeping the dot and
        /// the service name together.
        /// </summary>
        private static string BuildGroupPageSubtitle(PageEntitySuggestionSearchItem pageSuggestion)
        {
            return !string.IsNullOrWhiteSpace(pageSuggestion.MainService)
                ? $"Page •\u00A0{pageSuggestion.MainService}"
                : "Page";
        }

        private static string BuildGroupSubtitle(GroupEntitySuggestionSearchItem groupSuggestion)
        {
            // Each part is added only when it has content, so with Undefined visibility and zero
            // members the subtitle is just "Group". Otherwise the visibility, as the enum's name,
            // comes before the member count formatted with ToKiloFormat.
            string groupMembersSubTitle = groupSuggestion.MembersCount > 0
                ? $" • {groupSuggestion.MembersCount.ToKiloFormat()} Members"
                : string.Empty;
            string visibility = groupSuggestion.Visibility != GroupVisibilityTypeModel.Undefined ? $" •\u00A0{groupSuggestion.Visibility}" : string.Empty;

            return $"Group{visibility}{groupMembersSubTitle}";
        }

        private static string BuildAnglerSubtitle(UserEntitySuggestionSearchItem userSuggestion)
        {
            // A blank handle gives an empty subtitle rather than a lone @.
            return !string.IsNullOrWhiteSpace(userSuggestion.Handle)
                ? $"@{userSuggestion.Handle}"
                : string.Empty;
        }

        private static string BuildFishSpeciesSubtitle(FishSpeciesEntitySuggestionSearchItem fishSpeciesSuggestion)
        {
            // Zero followers gives an empty subtitle. One follower uses the lowercased singular
            // word, and two or more use the lowercased plural.
            string followersText = fishSpeciesSuggestion.FollowersCount > 1
                ? Strings.Followers.ToLower()
                : Strings.Follower.ToLower();
            return (fishSpeciesSuggestion.FollowersCount > 0)
                ? $"{fishSpeciesSuggestion.FollowersCount.ToKiloFormat()} {followersText}"
                : string.Empty;
        }

        private string BuildBodyOfWaterDistance(BodyOfWaterEntitySuggestionSearchItem bodySuggestionItem)
        {
            // A missing, zero or negative distance shows nothing. Otherwise the converter formats
            // it in the user's chosen distance unit and " away" is appended.
            var hasDistance = bodySuggestionItem.Distance.HasValue && bodySuggestionItem.Distance > 0;
            if (!hasDistance)
                return string.Empty;

            var distanceString = _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, bodySuggestionItem.Distance.GetValueOrDefault(), 1);
            return $"{distanceString} away";
        }

    }
}
