/*
 * Turns post data into a PostDetailItem for the post detail screen, from either a feed list item
 * or a full post model. CreateDetailsFromFeedItem copies fields the feed item already formatted.
 * CreateDetailsFromPostModel fills the shared fields itself, then passes the item to one builder
 * per post kind: catch, report, photo post, fishing spot or shared post. Those builders convert
 * raw numbers into the user's units and date/time formats, and set Show* flags so the view only
 * shows sections that have data. User id and unit preferences come from the inherited
 * _preferences.
 */
namespace RenvaRex.Core.ViewModels.Post.Data;

using System;
using System.Collections.Generic;
using System.Linq;
using Converters.UnitConversion;
using Enums;
using Models.FishSpecies;
using Models.Maps;
using Models.Post;
using Models.Post.Reports;
using Services;
using Services.Memberships;
using StyleManagement;
using ViewModels.Home.Feed.Utils;
using Utilities.Extensions;
using Utilities.Posts;
using Utilities.Maps;

public class PostDetailBuilder : PostItemBuilder, IPostDetailBuilder
{
	/// <summary>
	/// Unit converters that format raw catch measurements in the user's chosen units; only
	/// BuildCatch uses them.
	/// </summary>
	private readonly IWeightConverter _weightConverter;
	private readonly ISlowSpeedConverter _slowSpeedConverter;
	private readonly IDepthConverter _depthConverter;
	private readonly ISizeConverter _sizeConverter;
	private readonly ITemperatureConverter _temperatureConverter;
	private readonly IDistanceConverter _distanceConverter;
	private readonly IAirPressureConverter _airPressureConverter;
	/// <summary>
	/// Supplies the static map image that leads the media list of Location posts in BuildMedias.
	/// </summary>
	private readonly IStaticMapImageUrlBuilder _staticMapImageUrlBuilder;
	/// <summary>
	/// Decides whether the analytics button and its VIP badge appear.
	/// </summary>
	private readonly IMembershipLevelService _membershipService;
	private readonly IMarkerHelper _markerHelper;
	/// <summary>
	/// Turns a shared post's embedded model into a feed item in BuildPostShare.
	/// </summary>
	private readonly IFeedListItemBuilder _feedListItemBuilder;

	/// <summary>
	/// Preferences and log go to the PostItemBuilder base, whose preferences give the current user
	/// id and the unit, date and time formats used below.
	/// </summary>
	public PostDetailBuilder(IWeightConverter weightConverter,
		ISizeConverter sizeConverter,
		ISlowSpeedConverter slowSpeedConverter,
		IDepthConverter depthConverter,
		ITemperatureConverter temperatureConverter,
		IDistanceConverter distanceConverter,
		IAirPressureConverter airPressureConverter,
		IPreferences preferences,
		IStaticMapImageUrlBuilder staticMapImageUrlBuilder,
		IMembershipLevelService membershipLevelService,
		IMarkerHelper markerHelper,
		IFeedListItemBuilder feedListItemBuilder,
		ILog log
	) : base(preferences, log)
	{
		_weightConverter = weightConverter;
		_slowSpeedConverter = slowSpeedConverter;
		_depthConverter = depthConverter;
		_sizeConverter = sizeConverter;
		_temperatureConverter = temperatureConverter;
		_distanceConverter = distanceConverter;
		_airPressureConverter = airPressureConverter;
		_staticMapImageUrlBuilder = staticMapImageUrlBuilder;
		_membershipService = membershipLevelService;
		_markerHelper = markerHelper;
		_feedListItemBuilder = feedListItemBuilder;
	}

    /// <summary>
    /// Builds detail data from a feed item without reformatting: header, counts and flags are
    /// copied as the feed already produced them.
    /// </summary>
    public PostDetailItem CreateDetailsFromFeedItem(FeedPostItem feedItem)
	{
		// Stays null for feed items that are neither shared posts nor image items. IsTextOnly
		// below treats null the same as an empty list.
		var medias = default(IList<Models.Imaging.Media>);
		// Checked first, so a shared post always gets an empty media list here.
		if (feedItem is FeedSharedPostItem)
			medias = new List<Models.Imaging.Media>();
		else if (feedItem is FeedPostWithImageItem feedImageItem)
		{
			// A photo post without media gets an empty list, which makes IsTextOnly true. Other
			// post types without media get the placeholder EmptyFeedItemMedia, so the image area
			// is never blank. Non-empty media is copied into a new list.
			medias = feedImageItem.Media?.Any() != true
				? feedItem.Type != EntityType.PhotoPost
					? new List<Models.Imaging.Media> { StyleManager.EmptyFeedItemMedia }
					: new List<Models.Imaging.Media>()
				: new List<Models.Imaging.Media>(feedImageItem.Media);
		}

		// Comments are copied with ToList, so the detail list is separate from the feed item's
		// enumerable. HasInteractions is true when there is at least one comment or any likes text
		// at all.
		var details = new PostDetailItem
		{
			Media = medias,
			IsIdentityImageSquare = feedItem.IsIdentityImageSquare,
			Type = feedItem.Type,
			SubtypeString = string.Empty,

			Id = feedItem.Id,
			IdentityImage = feedItem.IdentityImage,
			Header = feedItem.Header,
			Subheader = feedItem.Subheader,
			Title = feedItem.Title,
			PostDescription = feedItem.PostDescription,
			LikesCountText = feedItem.LikesCountText,
			Liked = feedItem.Liked,
			CommentsHeader = feedItem.CommentsHeader,
			CommentsCountText = feedItem.CommentsCountText,
			ShowCommentsCount = feedItem.ShowCommentsCount,
			ShowLikesCount= feedItem.ShowLikesCount,
			ShowSharesCount= feedItem.ShowSharesCount,
			SharesCountText= feedItem.SharesCountText,
			HighlightedUsersPhotos= feedItem.HighlightedUsersPhotos,
			AllowShare = feedItem.AllowShare,
			AllowComments = feedItem.AllowComments,
			AllowLikes = feedItem.AllowLikes,
			ShowAnalytics = feedItem.ShowAnalytics,
			ShowAnalyticsVipBadge = feedItem.ShowAnalyticsVipBadge,
			Comments = feedItem.Comments?.ToList(),
			HasInteractions = feedItem.Comments?.Any() == true || !string.IsNullOrEmpty(feedItem.LikesCountText),
			ShowStaffPickBadge = feedItem.ShowStaffPickBadge,
			IsTextOnly = feedItem.Type == EntityType.PhotoPost && medias?.Any() != true,
			ShowEmbeddedPost = feedItem is FeedSharedPostItem,
			EmbeddedPost = (feedItem as FeedSharedPostItem)?.EmbeddedPost,
	};

		return details;
	}

	/// <summary>
	/// Builds detail data straight from the post model, formatting every field itself. The order
	/// matters: Type must be set before BuildPostShare reads it, and the date block and the
	/// type-specific builders then overwrite or extend the shared fields.
	/// </summary>
	public PostDetailItem CreateDetailsFromPostModel(EntityType entityType, PostBase model, MapType mapType = MapType.Standard)
	{
		// Marks the viewer as the post's author. This gates analytics and the privacy control
		// below.
		var isSelf = _preferences.UserId == model.UserId;
		var preferences = _preferences.UserPreferences;
		var details = new PostDetailItem();

		details.Media = BuildMedias(entityType, model, mapType);
		details.Type = entityType;
		details.SubtypeString = string.Empty;
		details.Id = model.Id;
		details.IdentityType = model.IdentityType;
		details.IdentityName = model.IdentityName;
		// The identity image is kept only when it has a MediaUri; otherwise it is null.
		details.IdentityImage = model?.IdentityImage?.MediaUri is not null ? model.IdentityImage : null;
		details.IsIdentityImageSquare = model.IdentityType.IsCommunity();
		// Uses the model's own media and type, not the list from BuildMedias. That list may hold a
		// placeholder or map image, so a photo post with no media is still text-only.
		details.IsTextOnly = model.Type == EntityType.PhotoPost && model.Media?.Any() != true;
		details.Header = BuildRichTitle(model, false, true);
		details.Subheader = BuildSubheader(model);
		// Only reports and fishing spots carry a title; every other type gets an empty string.
		details.Title = model is Report titleReport ? titleReport.Title : model is FishingSpot fishingSpot ? fishingSpot.Title : string.Empty;
		details.IsFavorite = model.IsFavorite;
		details.PostDescription = model.RichDescription;
		details.Liked = model.LikeFlag;
		details.CommentsHeader = BuildCommentsHeader(model);
		// When comments are disallowed, the count text is empty and ShowCommentsCount below is
		// false, even if comments exist.
		details.CommentsCountText = !model.DisallowComments ? BuildCommentsCountText(model) : string.Empty;
		details.LikesCountText = !model.DisallowLikes ? BuildLikeCountText(model) : string.Empty;
		details.ShowCommentsCount = model.CommentsCount > 0 && !model.DisallowComments;
		details.ShowLikesCount = model.LikesCount > 0;
		details.SharesCountText = BuildSharesCountText(model);
		details.ShowSharesCount = model.ShareCount > 0;
		details.HighlightedUsersPhotos = model.HighlightedUsers?.Select(h => h.Photo);
		details.AllowComments = !model.DisallowComments;
		details.AllowLikes = !model.DisallowLikes;
		// && binds tighter than ||, so this is (author and insights enabled or advertisable) or
		// ViewAnyInsights enabled. For example, a non-author with ViewAnyInsights still sees
		// analytics, and an author sees them if PostInsights is only advertisable.
		details.ShowAnalytics = isSelf && _membershipService.IsEnabledOrAdvertisable(Feature.PostInsights, MembershipDiscoveryPlacements.VipPostInsightsButton) || _membershipService.IsEnabled(Feature.ViewAnyInsights);
		// The VIP badge appears only when the button shows and the insights placement is still
		// advertised.
		details.ShowAnalyticsVipBadge = _membershipService.IsAdvertisable(MembershipDiscoveryPlacements.VipPostInsightsButton) && details.ShowAnalytics;
		details.AllowShare = true;
		// Shared posts cannot be favorited; every other type can.
		details.AllowFavorite = model.Type != EntityType.PostShare;
		details.HasInteractions = model.Comments?.Any() == true || model.LikesCount > 0;
		details.Comments = BuildCommentsList(model);
		// Catches label the map as the catch position; all other types use the exact-position
		// label.
		details.MapLocationTitle = entityType == EntityType.Catch ? Resources.Strings.CatchPosition.ToUpper() : Resources.Strings.ExactPosition.ToUpper();
		details.MapLocationPrivacy = model.LocationPrivacy?.IsPublic == true ? Resources.Strings.Privacy_Public : Resources.Strings.Privacy_Private;
		details.MapLocationDescription = model.LocationInfo?.GetCoordinatesAsString();
		details.MapLocation = model.LocationInfo?.Coordinates?.ToPoint();
		details.MapImageBundleName = _markerHelper.GetUnselectedImageName(entityType);
		details.ShowLocation = model.HasLocation;
		// Privacy is shown only to the author and only when the post's privacy type is not Custom.
		details.ShowPrivacy = isSelf && model.Privacy?.Type != Models.Common.Privacy.PrivacyType.Custom;

		if (model is Catch catchModel)
		{
			// Changes the kind to Local without shifting the clock time, so the capture time shows
			// as stored. If the date cannot be converted, ShowDateAndTime is left unset.
			var captureDateTime = catchModel.CaptureDateTime.ToDateTime()?.ToKindWithoutConversion(DateTimeKind.Local);

			if (captureDateTime is not null)
			{
				var date = captureDateTime.Value;

				details.DateTimeTitle = Resources.Strings.CatchDateAndTime.ToUpper();
				details.DateTimeValue = $"{date.ToDateString(preferences.DateFormat.Id)} {date.ToTimeString(preferences.TimeFormat.Id)}";
				details.ShowDateAndTime = true;
			}
		}
		else if (model is Report report)
		{
			// A report's end date is optional. When it exists the value reads "start - end";
			// otherwise it is just the start date.
			var startDate = report.StartDate.ToDateTime()?.ToDateString(preferences.DateFormat.Id);
			var endDate = report.EndDate?.ToDateTime()?.ToDateString(preferences.DateFormat.Id);

			details.DateTimeTitle = Resources.Strings.ReportDate.ToUpper();
			// A null start date becomes an empty string, and the date row is still shown.
			details.DateTimeValue = $"{startDate ?? ""}";

			if (!string.IsNullOrEmpty(endDate))
				details.DateTimeValue += $" - {endDate}";
			
			details.ShowDateAndTime = true;
		}
		else
		{
			details.ShowDateAndTime = false;
		}

		details.Notes = model.FirstNote;
		details.ShowNotes = !string.IsNullOrWhiteSpace(details.Notes);
		// Reports label their species as target species; the other types use the plain species
		// title.
		details.FishSpeciesTitle = entityType == EntityType.Report ? Resources.Strings.PostDetailsTargetFishSpeciesTitle : Resources.Strings.PostDetailsFishSpeciesTitle;

		// These checks are independent ifs, not else-ifs, so a model matching more than one type
		// runs each matching builder in this order.
		if (model is FishingSpot fishingSpotModel)
			BuildFishingSpot(details, fishingSpotModel);
		if (model is Report reportModel)
			BuildReport(details, reportModel);
		if (model is PhotoPost photoPostModel)
			BuildGenericPost(details, photoPostModel);
		if (model is Catch catchModel2)
			BuildCatch(details, catchModel2);
		if (model is PostShare postShare)
			BuildPostShare(details, postShare);

		// The badge shows if either staff-pick flag is set.
		details.ShowStaffPickBadge = model.StaffPick || model.StaffPicked;

		return details;
	}

	/// <summary>
	/// Returns the media list shown at the top of the detail screen and tags each entry with
	/// tracking data for this post.
	/// </summary>
	protected IList<Models.Imaging.Media> BuildMedias(EntityType entityType, PostBase model, MapType mapType)
	{
		// Shared posts show their content through the embedded post, so they get no media of their
		// own.
		if (entityType == EntityType.PostShare)
			return new List<Models.Imaging.Media>();

		IList<Models.Imaging.Media> medias = default;
		if (model.Type != EntityType.Location)
		{
			// Without media, the list holds only the placeholder EmptyFeedItemMedia. Otherwise the
			// model's media is copied into a new list, so the tracking loop does not change the
			// list itself.
			medias = model.Media?.Any() != true ? new List<Models.Imaging.Media> { StyleManager.EmptyFeedItemMedia } : new List<Models.Imaging.Media>(model.Media);
		}
		else
		{
			// Location posts always lead with a static map image, followed by any photos. With no
			// photos the list holds just the map.
			medias = new List<Models.Imaging.Media> { _staticMapImageUrlBuilder.Build(model) };

			if (model.Media != null)
			{
				medias.AddRange(model.Media);
			}
		}

		// One MediaTracking instance is shared by every media entry. Null entries are skipped, not
		// removed.
		var tracking = new Models.Imaging.MediaTracking { EntityId = model.Id, EntityType = entityType, ResponseId = model.ResponseId };
		foreach (var media in medias)
			if (media != null)
				media.Tracking = tracking;

		return medias;
	}

	/// <summary>
	/// Converts the embedded model to a feed item through the feed list builder. The as-cast yields
	/// null if the builder returns anything other than a FeedPostItem.
	/// </summary>
	void BuildPostShare(PostDetailItem postItem, PostShare postShare)
	{
		postItem.EmbeddedPost = (postShare.EmbeddedPost == null ? null : _feedListItemBuilder.CreateFeedItem(postShare.EmbeddedPost.GetFeedItem())) as FeedPostItem;
		// Depends on Type, already set by CreateDetailsFromPostModel before this runs.
		postItem.ShowEmbeddedPost = postItem.Type == EntityType.PostShare;
	}

	/// <summary>
	/// Fills the catch-specific sections. Each measurement is formatted only when present; null
	/// values stay null and do not count toward the Show flags.
	/// </summary>
	public void BuildCatch(PostDetailItem postItem, Catch catchModel)
	{
		var preferences = _preferences.UserPreferences;

		postItem.BodyOfWater = catchModel.LocationInfo?.BodyOfWater?.Name;
		postItem.CatchIsTrophy = catchModel.IsTrophyCatch;
		postItem.ShowBodyOfWater = !string.IsNullOrWhiteSpace(postItem.BodyOfWater);

		postItem.ShowCatchDetails = true;
		// A new list is created on every call, so species never pile up across rebuilds. A species
		// is added only if its description is not blank; otherwise ShowCatchFishSpecies keeps its
		// default.
		postItem.CatchFishSpecies = new List<IdDescriptionWithPhoto<string>>();

		if (!string.IsNullOrWhiteSpace(catchModel?.FishSpecies?.Description))
		{
			postItem.ShowCatchFishSpecies = true;
			postItem.CatchFishSpecies.Add(catchModel.FishSpecies);
		}
		// Weight, length and girth are converted from raw numbers into the user's weight and
		// length units; length and girth share the size converter.
		postItem.CatchWeight = catchModel.Weight != null ? _weightConverter.GetString(preferences.WeightUnit.Id, (double)catchModel.Weight) : null;
		postItem.CatchLength = catchModel.Length != null ? _sizeConverter.GetString(preferences.LengthUnit.Id, (double)catchModel.Length) : null;
		postItem.CatchGirth = catchModel.Girth != null ? _sizeConverter.GetString(preferences.LengthUnit.Id, (double)catchModel.Girth) : null;
		postItem.CatchFishStatus = catchModel.FishStatus?.ToString();
		// FightingTime is read as seconds; for example, 95 becomes a TimeSpan of 1 minute 35
		// seconds before formatting.
		postItem.TechniqueFightingTime = catchModel.FightingTime != null ? TimeSpan.FromSeconds((long)catchModel.FightingTime).ToLongTimeString() : null;
		postItem.MethodFishingMethod = catchModel.FishingMethod?.ToString();
		postItem.TechniqueBaitSpeed = catchModel.BaitSpeed?.ToString();
		postItem.TechniqueBaitVelocity = catchModel.BaitVelocity != null ? _slowSpeedConverter.GetString(preferences.SpeedUnit.Id, (double)catchModel.BaitVelocity) : null;
		postItem.TechniqueBaitDirection = catchModel.BaitDirection?.ToString();
		postItem.TechniqueCatchWaterDepth = catchModel.CatchWaterDepth != null ? _depthConverter.GetString(preferences.DepthUnit.Id, (double)catchModel.CatchWaterDepth) : null;
		postItem.TechniqueHookSize = catchModel.HookSize?.ToString();
		// The technique section shows if any one of its formatted values is not blank.
		postItem.ShowProStatsTechnique = !string.IsNullOrWhiteSpace(postItem.TechniqueFightingTime)
			|| !string.IsNullOrWhiteSpace(postItem.MethodFishingMethod)
			|| !string.IsNullOrWhiteSpace(postItem.TechniqueHookSize)
			|| !string.IsNullOrWhiteSpace(postItem.TechniqueBaitSpeed)
			|| !string.IsNullOrWhiteSpace(postItem.TechniqueBaitVelocity)
			|| !string.IsNullOrWhiteSpace(postItem.TechniqueBaitDirection)
			|| !string.IsNullOrWhiteSpace(postItem.TechniqueCatchWaterDepth);
		postItem.WaterTemperature = catchModel.WaterTemperature != null ? _temperatureConverter.GetString(preferences.TemperatureUnit.Id, (double)catchModel.WaterTemperature) : null;
		postItem.WaterSalinityType = catchModel.SalinityType?.ToString();
		postItem.WaterBodyType = catchModel.WaterBodyType?.ToString();
		postItem.WaterBottomDepth = catchModel.BottomDepth != null ? _depthConverter.GetString(preferences.DepthUnit.Id, (double)catchModel.BottomDepth) : null;
		postItem.WaterFlowRate = catchModel.WaterFlowRate != null ? _slowSpeedConverter.GetString(preferences.SpeedUnit.Id, (double)catchModel.WaterFlowRate) : null;
		postItem.WaterVisibility = catchModel.WaterVisibility?.ToString();
		postItem.WaterTidalState = catchModel.TidalState?.ToString();
		postItem.WaterMoonPhase = catchModel.MoonPhase?.ToString();
		// Sun and moon times are stored as strings, parsed to a TimeSpan, then shown in the user's
		// time format. If parsing yields null, the value stays null.
		postItem.WaterSunset = catchModel.Sunset?.TimeSpanFromString()?.ToTimeString(preferences.TimeFormat.Id);
		postItem.WaterSunrise = catchModel.Sunrise?.TimeSpanFromString()?.ToTimeString(preferences.TimeFormat.Id);
		postItem.WaterMoonrise = catchModel.Moonrise?.TimeSpanFromString()?.ToTimeString(preferences.TimeFormat.Id);
		postItem.WaterMoonset = catchModel.Moonset?.TimeSpanFromString()?.ToTimeString(preferences.TimeFormat.Id);
		// The water section shows if any one of its twelve values is not blank.
		postItem.ShowProStatsWater = !string.IsNullOrWhiteSpace(postItem.WaterTemperature)
			|| !string.IsNullOrWhiteSpace(postItem.WaterSalinityType)
			|| !string.IsNullOrWhiteSpace(postItem.WaterBodyType)
			|| !string.IsNullOrWhiteSpace(postItem.WaterBottomDepth)
			|| !string.IsNullOrWhiteSpace(postItem.WaterFlowRate)
			|| !string.IsNullOrWhiteSpace(postItem.WaterVisibility)
			|| !string.IsNullOrWhiteSpace(postItem.WaterTidalState)
			|| !string.IsNullOrWhiteSpace(postItem.WaterMoonPhase)
			|| !string.IsNullOrWhiteSpace(postItem.WaterSunset)
			|| !string.IsNullOrWhiteSpace(postItem.WaterSunrise)
			|| !string.IsNullOrWhiteSpace(postItem.WaterMoonrise)
			|| !string.IsNullOrWhiteSpace(postItem.WaterMoonset);
		postItem.WeatherAirTemperature = catchModel.AirTemperature != null ? _temperatureConverter.GetString(preferences.TemperatureUnit.Id, (double)catchModel.AirTemperature) : null;
		postItem.WeatherAirPressure = catchModel.AirPressure != null ? _airPressureConverter.GetString(preferences.AirPressureUnit.Id, (double)catchModel.AirPressure) : null;
		// Humidity is not unit-converted; for example, 65 becomes "65%".
		postItem.WeatherHumidity = catchModel.Humidity != null ? (string)$"{catchModel.Humidity}%" : null;
		postItem.WeatherDewPoint = catchModel.DewPoint != null ? _temperatureConverter.GetString(preferences.TemperatureUnit.Id, (double)catchModel.DewPoint) : null;
		postItem.WeatherHeatIndex = catchModel.HeatIndex != null ? _temperatureConverter.GetString(preferences.TemperatureUnit.Id, (double)catchModel.HeatIndex) : null;
		postItem.WeatherCloudCover = catchModel.CloudCover?.ToString();
		postItem.WeatherVisibility = catchModel.Visibility != null ? _distanceConverter.GetString(preferences.DistanceUnit.Id, (double)catchModel.Visibility, 1) : null;
		postItem.WeatherPrecipitation = catchModel.Precipitation?.ToString();
		postItem.WeatherWindSpeed = catchModel.WindSpeed?.ToString();
		postItem.WeatherWindDirection = catchModel.WindDirection?.ToString();
		postItem.WeatherWindChill = catchModel.WindChill != null ? _temperatureConverter.GetString(preferences.TemperatureUnit.Id, (double)catchModel.WindChill) : null;
		postItem.WeatherCondition = catchModel.WeatherCondition?.ToString();
		// The weather section shows if any one of its twelve values is not blank.
		postItem.ShowProStatsWeather = !string.IsNullOrWhiteSpace(postItem.WeatherAirTemperature)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherAirPressure)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherHumidity)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherDewPoint)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherHeatIndex)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherCloudCover)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherVisibility)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherPrecipitation)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherWindSpeed)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherWindDirection)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherWindChill)
			|| !string.IsNullOrWhiteSpace(postItem.WeatherCondition);
		// Falls back to an empty list, so CatchUsedTackleGear is never null after this call.
		postItem.CatchUsedTackleGear = catchModel.UsedTackleGear?.ToList() ?? new();
		postItem.ShowCatchUsedTackleGear = postItem.CatchUsedTackleGear?.Any() == true;
	}

	/// <summary>
	/// Fills the fishing-report section. The species, tackle and method lists stay null when the
	/// report has none, and the Count &gt; 0 checks treat null as not shown.
	/// </summary>
	public void BuildReport(PostDetailItem postItem, Report report)
	{
		postItem.FishingReportFishSpecies = report.FishSpecies?.ToList();
		postItem.FishingReportUsedTackleGear = report.UsedTackleGear?.ToList();
		postItem.FishingReportMethod = report.FishingMethods?.Select(c => c.Description).ToList();

		// Shows "-" when no body of water is known. The show flag below is based on the real name,
		// so that placeholder never makes the row visible.
		postItem.BodyOfWater = (string)(report.LocationInfo?.BodyOfWater?.Name ?? (Models.Text.AttributedText)"-");
		postItem.ShowFishingReportDetails = true;
		postItem.ShowFishingReportFishSpecies = postItem.FishingReportFishSpecies?.Count > 0;
		postItem.ShowFishingReportUsedTackleGear = postItem.FishingReportUsedTackleGear?.Count > 0;
		postItem.ShowFishingReportMethod = postItem.FishingReportMethod?.Count > 0;

		postItem.ShowBodyOfWater = !string.IsNullOrEmpty((string)report.LocationInfo?.BodyOfWater?.Name);
	}

	/// <summary>
	/// Copies a photo post's species. The section shows only if at least one exists.
	/// </summary>
	void BuildGenericPost(PostDetailItem postItem, PhotoPost photoPost)
	{
		postItem.GenericPostFishSpecies = photoPost.FishSpecies?.ToList();
		postItem.ShowGenericPostFishSpecies = photoPost.FishSpecies?.Any() == true;
	}

	/// <summary>
	/// Fills the fishing-spot section. Each single-value field falls back to "-", so the detail
	/// rows always have text, while the list sections only show when non-empty.
	/// </summary>
	public void BuildFishingSpot(PostDetailItem postItem, FishingSpot locationPost)
	{
		postItem.FishingSpotFishSpecies = locationPost.FishSpecies?.ToList();
		postItem.FishingSpotBottomCover = locationPost.BottomCover?.Select(c => c.Description).ToList();
		postItem.FishingSpotMethod = locationPost.FishingMethods?.Select(c => c.Description).ToList();
		postItem.FishingSpotType = locationPost.LocationType != null && !string.IsNullOrEmpty(locationPost.LocationType.Description) ? locationPost.LocationType.Description : "-";
		postItem.FishingSpotLocationType = !string.IsNullOrEmpty(locationPost.LocationType2?.Description) ? locationPost.LocationType2.Description : "-";
		postItem.FishingSpotBodyOfWater = (string)(locationPost.LocationInfo?.BodyOfWater?.Name ?? (Models.Text.AttributedText)"-");
		postItem.FishingSpotBottomStructure = !string.IsNullOrEmpty(locationPost.BottomStructure?.Description) ? locationPost.BottomStructure.Description : "-";
		// Depth is formatted with the user's preferences only when a value is present.
		postItem.FishingSpotWaterDepth = locationPost.WaterDepth.HasValue ? locationPost.WaterDepth.ToFormattedDepth(_preferences.UserPreferences) : "-";
		postItem.ShowFishingSpotDetails = true;
		postItem.ShowFishingSpotFishSpecies = postItem.FishingSpotFishSpecies?.Count > 0;
		postItem.ShowFishingSpotBottomCover = postItem.FishingSpotBottomCover?.Count > 0;
		postItem.ShowFishingSpotMethod = postItem.FishingSpotMethod?.Count > 0;
	}

	/// <summary>
	/// Picks the comments header text. Only a non-null, empty comment list gives the "be the first"
	/// prompt; a null list gets "Show All Comments".
	/// </summary>
	public string BuildCommentsHeader(PostBase model)
	{
		string text = null;
		if (model.Comments?.Any() == false)
			text =  "Be the first to add a comment";
		else
			text = "Show All Comments";

		return text;
	}

	public string BuildSubheader(PostBase model)
	{
		// Location is formatted with a country flag and full state name. It may be null or empty
		// when the post has no location.
		var locationString = model.LocationInfo?.ToString(Models.Common.LocationInfo.CountryFormat.Flag, Models.Common.LocationInfo.StateFormat.FullName, false, true);
		// The bullet separator is added only when there is a location, so a post without one shows
		// just the elapsed time.
		var separator = !string.IsNullOrEmpty(locationString) ? " • " : "";

		// Produces "<time since creation> • <location>", with the creation date formatted in the
		// user's date format.
		return $"{model.CreationDate.TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id)}{separator}{locationString}";
	}
}
