/*
 * Turns cached favorites into list-row view models for the favorites screens. BuildDataItem
 * handles the general row: it checks the type against a whitelist, then sets title, subtitle,
 * image and the visible components according to the list mode. GetMediaFor and GetSubtitleFor
 * supply the per-type picture and text, using user preferences for units and date format.
 * BuildGearDataItem is a separate path for tackle gear rows and chooses one command by mode.
 */
using System.Text;

using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.StyleManagement;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Favorites.Utils
{
    public class FavoritesListItemBuilder : IFavoritesListItemBuilder
    {
        readonly IPreferences _preferences;
        readonly IMapIconsHelper _iconsHelper;
        readonly IDistanceConverter _distanceConverter;
        readonly IGroupBusinessRulesService _groupBusinessRulesService;
        readonly ILog _log;

        /// <summary>
        /// Only these types pass the check at the start of BuildDataItem; any other type throws
        /// NotImplementedException there.
        /// </summary>
        EntityType[] _entityTypesThatCanBeBuilt = new[]
        {
             EntityType.BodyOfWater, EntityType.Buoy, EntityType.Gauge, EntityType.Catch,
             EntityType.Location, EntityType.Report, EntityType.PhotoPost, EntityType.Place,
             EntityType.User, EntityType.Group, EntityType.Page, EntityType.FishSpecies,
             EntityType.TackleGear, EntityType.AccessPoint, EntityType.UnderwaterStructure
        };

        /// <summary>
        /// Types whose subtitle begins with the favorite's date, when it is greater than zero.
        /// </summary>
        EntityType[] _entityTypesWithDate = new[]
        {
             EntityType.Catch, EntityType.Location, EntityType.Report, EntityType.PhotoPost
        };

        /// <summary>
        /// Types whose subtitle ends with the body of water description, when one is present.
        /// </summary>
        EntityType[] _entityTypesWithBowIfAvailable = new[]
        {
             EntityType.Buoy, EntityType.Gauge, EntityType.Place,
             EntityType.Catch, EntityType.Location, EntityType.Report, EntityType.PhotoPost
        };

        public FavoritesListItemBuilder(IPreferences preferences, IMapIconsHelper iconsHelper, IDistanceConverter distanceConverter,
                              IGroupBusinessRulesService groupBusinessRulesService, ILog log)
        {
            _preferences = preferences;
            _iconsHelper = iconsHelper;
            _distanceConverter = distanceConverter;
            _groupBusinessRulesService = groupBusinessRulesService;
            _log = log;
        }

        /// <summary>
        /// The row command is picked in order of priority. The tackle box toggle wins, then the
        /// detail command in single or multi pick mode, then the menu action. The first and third
        /// flags passed to UpdateAction follow the same choice: the first is true only in a pick
        /// mode without the toggle, the third only outside pick mode without the toggle.
        /// </summary>
        public GearSummaryItemViewModel BuildGearDataItem(FavoriteModel favorite, ListMode listMode, bool showAddToMyTackleBoxToggle,
                                                    IMvxCommand<ITackleGearItemViewModel> addRemoveToMyTackleBoxCommand,
                                                    IMvxCommand<ITackleGearItemViewModel> showDetailCommand, Action<IId> menuAction, int listItemHashFactorId)
        {
            var isListModeSingleOrMultiple = (listMode == ListMode.SinglePick || listMode == ListMode.MultiPick);
            var dataItem = new GearSummaryItemViewModel(favorite.ToGearSummary(),
                                                        showAddToMyTackleBoxToggle ? new FAMvxCommand<GearSummaryItemViewModel>(g => addRemoveToMyTackleBoxCommand.Execute(g)) :
                                                        isListModeSingleOrMultiple ? new FAMvxCommand<GearSummaryItemViewModel>(g => showDetailCommand.Execute(g)) :
                                                        new FAMvxCommand<GearSummaryItemViewModel>(i => menuAction(i)));

            dataItem.UpdateAction(isListModeSingleOrMultiple && !showAddToMyTackleBoxToggle,
                                  favorite.InUserTackleBox,
                                  !isListModeSingleOrMultiple && !showAddToMyTackleBoxToggle,
                                  false,
                                  true);

            return dataItem;
        }

        /// <summary>
        /// Throws for a type outside the whitelist. Otherwise every row gets a title and a primary
        /// image, and the rest of its components depend on the type and the list mode.
        /// </summary>
        public FAListDataItem BuildDataItem(FavoriteModel favorite, EntityType type, ListMode listMode,
                                            IMvxCommand<FAListDataItem> showDetailCommand, Action<IId> menuAction, int listItemHashFactorId)
        {
            if (!_entityTypesThatCanBeBuilt.Contains(type))
                throw new NotImplementedException($"{type} cannot be built as aa favorite FAListDataItem");

            // An unavailable favorite shows a localized "not available" message built from the
            // singular type name instead of its name. In that case GetSubtitleFor returns null.
            var dataItem = new FAListDataItem(listItemHashFactorId)
            {
                Id = favorite.Id,
                Title = favorite.IsAvailable ? AttributedText.FromLevels(favorite.Name, favorite.AccountLevel) :
                                               string.Format(Strings.ThisXIsNotAvailable, type.Singularize(true)),

                Subtitle = GetSubtitleFor(favorite, type),

                PrimaryImage = new FAListDataItemImage
                {
                    Image = GetMediaFor(favorite, type),

                    ImageStyle = type == EntityType.User ? ImageStyle.Circle :
                                        type == EntityType.FishSpecies ? ImageStyle.Wide_16_9 : ImageStyle.Wide_3_2,

                    Aspect = type == EntityType.FishSpecies ? Aspect.AspectFit : Aspect.AspectFill,
                },

                Components = new List<FAListItemComponent>
                {
                    FAListItemComponent.Title,
                    FAListItemComponent.PrimaryImage
                }
            };

            // Fish species rows have no subtitle component; GetSubtitleFor returns an empty string
            // for them anyway.
            if (type != EntityType.FishSpecies)
                dataItem.Components.Add(FAListItemComponent.Subtitle);

            // Pick modes show an information icon instead of the action and menu. The menu command
            // ignores its own argument and passes the captured dataItem to menuAction.
            if (listMode == ListMode.SinglePick || listMode == ListMode.MultiPick)
            {
                dataItem.Components.Add(FAListItemComponent.InformationIcon);
            }
            else
            {
                dataItem.Components.Add(FAListItemComponent.Action);
                dataItem.Components.Add(FAListItemComponent.Menu);
                dataItem.MenuCommand = new FAMvxCommand<FAListDataItem>(a => menuAction?.Invoke(dataItem));
                dataItem.IsMenuVisible = true;
            }

            // The detail command is set as the action in every mode, including pick modes, where
            // the Action component isn't added.
            dataItem.Action = new FAListDataItemAction
            {
                ActionCommand = showDetailCommand
            };

            return dataItem;
        }

        /// <summary>
        /// Access points and underwater structures take their picture from the favorite's own Type,
        /// not from the list type.
        /// </summary>
        Media GetMediaFor(FavoriteModel favorite, EntityType type)
        {
            // Uses the favorite's photo when it has one; otherwise it falls back to a media object
            // that points at the given placeholder name.
            Media GetSafeMediaWith(string placeholder) => favorite.Photo ?? new Media { MediaUri = placeholder };

            var effectiveType = type is EntityType.AccessPoint or EntityType.UnderwaterStructure ?
                                        favorite.Type : type;

            // User, Group, Page, FishSpecies, Catch, Location, Report and PhotoPost prefer the
            // favorite's photo. Every other type always shows the listing icon for its type, even
            // when a photo exists.
            return effectiveType switch
            {
                EntityType.User => GetSafeMediaWith(StyleManager.EmptyProfileImageName.MediaUri),
                EntityType.Group => GetSafeMediaWith("no_group_picture_small"),
                EntityType.Page => GetSafeMediaWith("page_profile_placeholder"),
                EntityType.FishSpecies => GetSafeMediaWith("avatar_fish_empty"),
                EntityType.Catch => GetSafeMediaWith(_iconsHelper.GetListingImageName(effectiveType)),
                EntityType.Location => GetSafeMediaWith(_iconsHelper.GetListingImageName(effectiveType)),
                EntityType.Report => GetSafeMediaWith(_iconsHelper.GetListingImageName(effectiveType)),
                EntityType.PhotoPost => GetSafeMediaWith(_iconsHelper.GetListingImageName(effectiveType)),

                _ => new Media { MediaUri = _iconsHelper.GetListingImageName(effectiveType) },
            };
        }

        /// <summary>
        /// Builds the subtitle text per type. The default branch stacks the date and country/state
        /// on one line, then distance and body of water on the next, with " • " between parts.
        /// </summary>
        string GetSubtitleFor(FavoriteModel favorite, EntityType type)
        {
            if (!favorite.IsAvailable)
                return null;

            var builder = new StringBuilder();
            // Null when the favorite has no location info; the default branch then still appends a
            // line break.
            var countryState = favorite.LocationInfo?.ToString(LocationInfo.CountryFormat.Flag, LocationInfo.StateFormat.FullName, true, breakLines: true);
            string distance = null;

            // Converted with the user's preferred distance unit and wrapped in the localized
            // "away" format.
            if (favorite.Distance != null)
                distance = string.Format(Strings.XAway, _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, favorite.Distance.Value));

            switch (type)
            {
                case EntityType.User:
                    return "@" + favorite.Description;

                case EntityType.Group:

                    // A missing visibility is logged but does not stop the build; the text shows
                    // "-" in its place.
                    if (favorite.GroupVisibility == null)
                        _log.Error("There is no GroupPrivacy value on the enum for the favorited group visibility " + favorite.Description);

                    // VIP groups show only their visibility. Other groups also show a member count
                    // in kilo format, and the singular format is used only when the count is
                    // exactly 1. A count of 0 takes the plural format.
                    if (_groupBusinessRulesService.IsVipGroup(favorite.Id))
                        return favorite.GroupVisibility?.GetEnumDisplayLocalized() ?? "-";
                    else
                        return favorite.MembersCount != 1 ?
                                            string.Format(Strings.GroupPrivacyMembersFormat, favorite.GroupVisibility?.GetEnumDisplayLocalized() ?? "-", favorite.MembersCount.ToKiloFormat()) :
                                            string.Format(Strings.GroupPrivacyOneMemberFormat, favorite.GroupVisibility?.GetEnumDisplayLocalized() ?? "-");

                case EntityType.Page:
                    return favorite.Description;

                case EntityType.FishSpecies:
                    return string.Empty;

                case EntityType.TackleGear:
                    return string.Empty;

                case EntityType.AccessPoint:
                case EntityType.UnderwaterStructure:
                    // Description on the first line; on the second, the distance with a separator
                    // (when there is one) followed by country/state.
                    var subtitle = favorite.Description + "\n";

                    if (!string.IsNullOrEmpty(distance))
                        subtitle += distance + " • ";

                    return subtitle + countryState;

                default:
                    // The date uses the user's date format. The separator is added only when
                    // country/state text follows.
                    if (_entityTypesWithDate.Contains(type) && favorite.Date > 0)
                    {
                        builder.Append(favorite.Date.ToDateTimeLocal().Value.ToDateString(_preferences.UserPreferences.DateFormat.Id));

                        if (!string.IsNullOrEmpty(countryState))
                            builder.Append(" • ");
                    }

                    builder.AppendLine(countryState);

                    if (!string.IsNullOrEmpty(distance))
                        builder.Append(distance);

                    // The separator depends on favorite.Distance being set, the same condition
                    // under which distance text was appended above.
                    if (_entityTypesWithBowIfAvailable.Contains(type) && favorite.BodyOfWater != null)
                    {
                        if (favorite.Distance != null)
                            builder.Append(" • ");

                        builder.Append($"{favorite.BodyOfWater.Description}");
                    }

                    return builder.ToString();
            }
        }
    }
}
