/*
 * Turns a DiscoveryItem into a DiscoveryListItemViewModel for the discovery list. Build first
 * copies the shared fields and wraps each supplied callback in an async command bound to the new
 * view model. It then switches on the item's runtime subtype to a per-kind method that fills the
 * photo, the subtitle and up to four tag slots. Most kinds call BuildTag1 for the type label and
 * icon, and water bodies, access points and underwater structures also get a rating through
 * BuildReviewFromReviewSummary. Injected helpers supply subtitles, catch counts, static map
 * images, icon names and gauge readings, while the preferences supply the user id and the date
 * format.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.ItemViewModelBuilders;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public class DiscoveryListItemViewModelBuilder : IDiscoveryListItemViewModelBuilder
{
    private readonly IPreferences _preferences;
    private readonly IItemViewModelBuilderHelper _itemitemViewModelBuilderHelper;
    private readonly IMapIconsHelper _mapIconsHelper;
    private readonly IStaticMapImageUrlBuilder _staticMapImageUrlBuilder;
    private readonly IGaugeLazyDataBuilder _gaugeLazyDataBuilder;

    public DiscoveryListItemViewModelBuilder(
        IPreferences preferences,
        IItemViewModelBuilderHelper itemitemViewModelBuilderHelper,
        IMapIconsHelper mapIconsHelper,
        IStaticMapImageUrlBuilder staticMapImageUrlBuilder,
        IGaugeLazyDataBuilder gaugeLazyDataBuilder)
    {
        _preferences = preferences;
        _itemitemViewModelBuilderHelper = itemitemViewModelBuilderHelper;
        _mapIconsHelper = mapIconsHelper;
        _staticMapImageUrlBuilder = staticMapImageUrlBuilder;
        _gaugeLazyDataBuilder = gaugeLazyDataBuilder;
    }

    public DiscoveryListItemViewModel Build(
        DiscoveryItem item,
        Func<DiscoveryListItemViewModel, Task> favoriteAction,
        Func<DiscoveryListItemViewModel, Task> followAction,
        Func<DiscoveryListItemViewModel, Task> showDetailAction)
    {
        var itemViewModel = new DiscoveryListItemViewModel
        {
            Id = item.Id,
            Name = item.Name,
            IsFavorite = item.IsFavorite,
            Type = item.Type,
        };
        // A null callback leaves the matching command null. Each lambda captures itemViewModel, so
        // running the command passes the very instance built here to the callback.
        itemViewModel.ToggleFavoriteCommand =
            favoriteAction != null ? new MvxAsyncCommand(() => favoriteAction(itemViewModel)) : null;
        itemViewModel.ItemSelectedCommand = showDetailAction != null ? new MvxAsyncCommand(() => showDetailAction(itemViewModel)) : null;
        itemViewModel.ToggleFollowCommand = followAction != null ? new MvxAsyncCommand(() => followAction(itemViewModel)) : null;

        // The first matching case wins. An item of any other subtype is returned with only the
        // common fields and commands set above.
        switch (item)
        {
            case PostDiscoveryItem postDiscoveryItem:
                BuildFromPost(postDiscoveryItem, itemViewModel);
                break;
            case SpeciesDiscoveryItem speciesDiscoveryItem:
                BuildFromSpecies(speciesDiscoveryItem, itemViewModel);
                break;
            case AnglerDiscoveryItem anglerDiscoveryItem:
                BuildFromAngler(anglerDiscoveryItem, itemViewModel);
                break;
            case BodyOfWaterDiscoveryItem bodyOfWaterDiscoveryItem:
                BuildFromBodyOfWater(bodyOfWaterDiscoveryItem, itemViewModel);
                break;
            case BuoyDiscoveryItem buoyDiscoveryItem:
                BuildFromBuoy(buoyDiscoveryItem, itemViewModel);
                break;
            case GaugeDiscoveryItem gaugeDiscoveryItem:
                BuildFromGauge(gaugeDiscoveryItem, itemViewModel);
                break;
            case AccessPointDiscoveryItem accessPointDiscoveryItem:
                BuildFromAccessPoint(accessPointDiscoveryItem, itemViewModel);
                break;
            case UnderwaterStructureDiscoveryItem underwaterStructureDiscoveryItem:
                BuildFromUnderwaterStructure(underwaterStructureDiscoveryItem, itemViewModel);
                break;
        }

        return itemViewModel;
    }

    private void BuildFromSpecies(SpeciesDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        itemViewModel.Photo = model.Photo;
        // FishSubtitle and Subtitle both receive the same catch-count text from the helper.
        itemViewModel.FishSubtitle = _itemitemViewModelBuilderHelper.GetCatchesCount(model.CatchesCount);
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetCatchesCount(model.CatchesCount);
        // A null IsFollowing is shown as not following.
        itemViewModel.IsFollowing = model.IsFollowing ?? false;
    }

    private void BuildFromAngler(AnglerDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        // This replaces the plain Name copied in Build with text built from the name and account
        // level.
        itemViewModel.Name = AttributedText.FromLevels(model.Name, model.AccountLevel);
        itemViewModel.Photo = model.IdentityImage;
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetCatchesCount(model.CatchesCount);
        itemViewModel.IsFollowing = model.IsFollowing ?? false;

        // When the angler's identity id equals the user id in preferences, the follow command that
        // Build created is dropped, so the entry offers no follow action.
        if (_preferences.UserId == model.IdentityId)
        {
            itemViewModel.ToggleFollowCommand = null;
        }
    }

    private void BuildFromPost(PostDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        // Photo is the first media entry, or null when Media is null or empty.
        itemViewModel.Photo = model.Media?.FirstOrDefault();
        itemViewModel.Name = AttributedText.FromLevels(model.Name, model.AccountLevel);
        // The counter appears only with more than one media entry; for example, 3 entries give
        // "1/3". A null Media makes the lifted comparison false, so PhotoCount stays null.
        itemViewModel.PhotoCount = model.Media?.Count > 1 ? $"1/{model.Media.Count}" : null;
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
        // PublishedDate is preferred, and DateTime is used only when it is null; GetDateString
        // then renders it with the user's date format.
        itemViewModel.Date = GetDateString(model.PublishedDate ?? model.DateTime);
        itemViewModel.IsStaffPicked = model.StaffPicked ?? false;
        // Tag2 shows the species only when the list is non-null and non-empty; otherwise Tag2 is
        // left unset.
        if ( model.PostFishSpecies?.Any() == true)
        {
            itemViewModel.Tag2Text = _itemitemViewModelBuilderHelper.GetFishSpecies(model.PostFishSpecies);
            itemViewModel.Tag2Photo = new Media
            {
                MediaUri = "fishes_white_and_black"
            };
        }

        // Tag3 shows the tackle count only when it is positive, so zero hides the tag.
        if (model.UsedTackleGearCount > 0)
        {
            itemViewModel.Tag3Text = model.UsedTackleGearCount.ToString();
            itemViewModel.Tag3Photo = new Media
            {
                MediaUri = "tackle_gear_icon"
            };
        }

        // Tag1 is filled last; it uses its own slots and does not overwrite the tags set above.
        BuildTag1(itemViewModel, model);
    }

    private void BuildFromBodyOfWater(BodyOfWaterDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
        // Unlike the other kinds, this passes false as the helper's third argument.
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo, false);
        itemViewModel.Tag2Text = _itemitemViewModelBuilderHelper.GetCatchesCount(model.CatchesCount);
        BuildTag1(itemViewModel, model);
        BuildReviewFromReviewSummary(itemViewModel, model.ReviewSummary);
    }

 private void BuildFromGauge(GaugeDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
     
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
        BuildTag1(itemViewModel, model);
        // The object returned for the gauge id supplies the text for tags 2 to 4, and each text is
        // paired with a fixed icon below.
        var lazyInfo = _gaugeLazyDataBuilder.BuildLevels(model.Id);
        itemViewModel.Tag2Photo = new Media
        {
            MediaUri = "icon_gauge_water_level"
        };
        itemViewModel.Tag2Text = lazyInfo.WaterLevel;
        itemViewModel.Tag3Photo = new Media
        {
            MediaUri = "icon_gauge_water_flow"
        };
        itemViewModel.Tag3Text = lazyInfo.WaterFlow;
        itemViewModel.Tag4Photo = new Media
        {
            MediaUri = "icon_gauge_temperature"
        };
        itemViewModel.Tag4Text = lazyInfo.Temperature;
    }

    private void BuildFromBuoy(BuoyDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
        BuildTag1(itemViewModel, model);
    }

    private void BuildFromAccessPoint(AccessPointDiscoveryItem model, DiscoveryListItemViewModel itemViewModel)
    {
        itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
        BuildTag1(itemViewModel, model);
        BuildReviewFromReviewSummary(itemViewModel, model.ReviewSummary);
    }

    private void BuildFromUnderwaterStructure(UnderwaterStructureDiscoveryItem model,
        DiscoveryListItemViewModel itemViewModel)
    {
        itemViewModel.Photo = _staticMapImageUrlBuilder.Build(model);
        itemViewModel.Subtitle = _itemitemViewModelBuilderHelper.GetDistanceAndLocationSubtitle(model.Distance, model.LocationInfo);
        // The depth tag takes the Tag3 slot only when Depth is non-empty.
        if (!string.IsNullOrEmpty(model.Depth))
        {
            itemViewModel.Tag3Text = model.Depth;
            itemViewModel.Tag3Photo = new Media { MediaUri = "water_depth" };
        }

        BuildTag1(itemViewModel, model);
        BuildReviewFromReviewSummary(itemViewModel, model.ReviewSummary);
    }

    /// <summary>
    /// Passes the raw long and the user's date format id to TimeSinceDateTime, which produces the
    /// displayed text.
    /// </summary>
    private string GetDateString(long dateTime)
    {
        return RenvaRex.Core.Utilities.Extensions.TimeExtensions.TimeSinceDateTime(dateTime, _preferences.UserPreferences.DateFormat.Id);
    }

    /// <summary>
    /// Rating and RatingCount are left untouched when the summary is null or has no ratings.
    /// Average uses the "N1" format, so 3.84 shows as "3.8" with the current culture's separators.
    /// </summary>
    public void BuildReviewFromReviewSummary(DiscoveryListItemViewModel itemViewModel, RenvaRex.Core.Models.Reviews.ReviewSummary reviewSummary)
    {
        if (reviewSummary != null && reviewSummary.RatingCount > 0)
        {
            itemViewModel.Rating = reviewSummary.Average.ToString("N1");
            itemViewModel.RatingCount = reviewSummary.RatingCount.ToString();
        }
    }

    private void BuildTag1(DiscoveryListItemViewModel itemViewModel, DiscoveryItem model)
    {
        // Tag1 text is the singular form of the item's type, and its icon name comes from the map
        // icons helper for that same type.
        itemViewModel.Tag1Text = model.Type.Singularize();
        itemViewModel.Tag1Photo = new Media
        {
            MediaUri = _mapIconsHelper.GetListingImageName(model.Type)
        };
    }
}
