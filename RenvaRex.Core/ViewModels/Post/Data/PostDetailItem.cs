/*
 * Holds the state a post detail screen binds to, as properties of text, rich text, media, lists,
 * map data, visibility flags and catch, water and weather values. All but four properties store
 * through SetProperty, so a view bound to them is notified when a value changes. Type, Id,
 * IdentityName and IsTextOnly are plain auto-properties that raise no notification. The class
 * computes nothing from its values: counts, dates and measurements arrive as finished strings, and
 * each Show flag is set apart from the data it gates. ToFavoriteModel is the one method, and it
 * copies identity, name, location and first image into a new FavoriteModel.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Post.Data
{
    /// <summary>
    /// Inherits change notification from MvxNotifyPropertyChanged; each notifying property is a
    /// getter over a private field plus a SetProperty setter, so new properties should follow the
    /// same pattern if the view must see later changes.
    /// </summary>
    public class PostDetailItem : MvxNotifyPropertyChanged, IFavoritableModel, IFavoriteEntity, IIsFavoriteEntity, IIdentifiableEntityType, IId, IEntityType
    {
        /// <summary>
        /// Backs IdentityType, which is separate from the auto-property Type; ToFavoriteModel reads
        /// Type, so setting only IdentityType does not change the favorite's Type or its name
        /// choice.
        /// </summary>
        private RenvaRex.Core.Enums.EntityType _identityType;
        private bool _isIdentityImageSquare;
        private RenvaRex.Core.Models.Text.RichText _header;
        private string _subheader;
        private string _title;
        private RenvaRex.Core.Models.Text.RichText _postDescription;
        private bool _liked;
        /// <summary>
        /// Backs IdentityImage, not a property named Identity; the field and property names differ
        /// here and for several fields below.
        /// </summary>
        private RenvaRex.Core.Models.Imaging.Media _identity;
        /// <summary>
        /// Backs LikesCountText; counts are held as already-formatted strings, so nothing here
        /// recounts them when Liked changes.
        /// </summary>
        private string _likeCountText;
        private string _commentsCountText;
        /// <summary>
        /// Backs CommentsHeader rather than a property with the field's own name.
        /// </summary>
        private string _commentsSectionTitle;
        private string _sharesCountText;
        private System.Collections.Generic.IList<RenvaRex.Core.ViewModels.Comments.Utils.CommentListItem> _comments;
        private bool _allowComments;
        private bool _allowLikes;
        private string _subtypeString;
        private bool _hasInteractions;
        private bool _showLikesCount;
        /// <summary>
        /// Backs ShowCommentsCount; the field name is kept as it stands.
        /// </summary>
        private bool _showCommensCount;
        private bool _showSharesCount;
        private bool _showAnalytics;
        private bool _showAnalyticsVipBadge;
        private bool _allowShare;
        private bool _allowFavorite;
        private bool _showDateAndTime;
        private bool _showPrivacy;
        private bool _showLocation;
        private bool _showNotes;
        private bool _isFavorite;
        private string _fishSpeciesTitle;
        private System.Collections.Generic.IList<RenvaRex.Core.Models.Imaging.Media> _media;
        private RenvaRex.Core.Models.Common.Point _mapLocation;
        private string _mapLocationTitle;
        private string _mapLocationPrivacy;
        private string _mapLocationDescription;
        private string _bodyOfWater;
        private string _dateTimeTitle;
        private string _dateTimeValue;
        private string _notes;
        /// <summary>
        /// Lists below are stored by reference: SetProperty on a List&lt;T&gt; compares references,
        /// so adding to or removing from the same list raises no notification, while assigning a
        /// new list does.
        /// </summary>
        private List<IdDescriptionWithPhoto<string>> _fishingSpotFishSpecies;
        private List<string> _fishingSpotBottomCover;
        private List<string> _fishingSpotMethod;
        private bool _showFishingReportUsedTackleGear;
        private bool _showFishingReportFishSpecies;
        private bool _showFishingReportMethod;
        private bool _showCatchDetails;
        private bool _showCatchFishSpecies;
        private bool _showProStatsTechnique;
        private bool _showProStatsWater;
        private bool _showProStatsWeather;
        private bool _showCatchUsedTackleGear;
        private bool _showFishingReportDetails;
        private bool _showFishingSpotMethod;
        private bool _showFishingSpotBottomCover;
        /// <summary>
        /// Backs ShowFishingSpotDetails, whose name differs from this field's.
        /// </summary>
        private bool _showFishingSpotInfo;
        private bool _showBodyOfWater;
        /// <summary>
        /// Backs GenericPostFishSpecies; FishingSpotFishSpecies uses its own list field,
        /// _fishingSpotFishSpecies.
        /// </summary>
        private List<IdDescriptionWithPhoto<string>> _genericPostFishSpecies;
        /// <summary>
        /// Shared by two properties, ShowFishingSpotFishSpecies and ShowGenericPostFishSpecies, so
        /// a value written through either one is read back by both.
        /// </summary>
        private bool _showGenericPostFishSpecies;
        private string _fishingSpotType;
        private string _fishingSpotLocationType;
        private string _fishingSpotBodyOfWater;
        private string _fishingSpotBottomStructure;
        private string _fishingSpotWaterDepth;
        private List<GearSummary> _fishingReportUsedTackleGear;
        /// <summary>
        /// Backs FishingReportFishSpecies, whose name differs from this field's.
        /// </summary>
        private List<IdDescriptionWithPhoto<string>> _fishingReportSpecies;
        private List<string> _fishingReportMethod;
        private string _catchTechnique;
        private List<IdDescriptionWithPhoto<string>> _catchFishSpecies;
        private bool _catchIsTrophy;
        private string _catchWeight;
        private string _catchLength;
        private string _catchGirth;
        private string _catchFishStatus;
        private string _techniqueFightingTime;
        private string _methodFishingMethod;
        private string _techniqueHookSize;
        private string _techniqueBaitSpeed;
        private string _techniqueBaitVelocity;
        private string _techniqueBaitDirection;
        private string _techniqueCatchWaterDepth;
        private string _waterTemperature;
        private string _waterSalinityType;
        private string _waterBodyType;
        private string _waterBottomDepth;
        private string _waterFlowRate;
        private string _waterVisibility;
        private string _waterTidalState;
        private string _waterMoonPhase;
        private string _waterSunset;
        private string _waterSunrise;
        private string _waterMoonrise;
        private string _waterMoonset;
        private string _weatherAirTemperature;
        private string _weatherAirPressure;
        private string _weatherHumidity;
        private string _weatherDewPoint;
        private string _weatherHeatIndex;
        private string _weatherCloudCover;
        private string _weatherVisibility;
        private string _weatherPrecipitation;
        private string _weatherWindSpeed;
        private string _weatherWindDirection;
        private string _weatherWindChill;
        private string _weatherCondition;
        private List<GearSummary> _catchUsedTackleGear;
        private bool _showStaffPickBadge;
        private bool _showEmbeddedPost;
        private RenvaRex.Core.ViewModels.Home.Feed.Utils.FeedPostItem _embeddedPost;
        /// <summary>
        /// The only field with a starting value; MapImageBundleName returns this name until a
        /// caller assigns another, while every other field starts as null or false.
        /// </summary>
        private string _mapImageBundleName = "pin_catches";
        /// <summary>
        /// Typed as IEnumerable, so a deferred LINQ query assigned here runs again each time a
        /// binding enumerates it.
        /// </summary>
        private System.Collections.Generic.IEnumerable<RenvaRex.Core.Models.Imaging.Media> _highlightedUsersPhotos;
        /// <summary>
        /// Auto-property with no change notification; ToFavoriteModel copies it and compares it
        /// with EntityType.Location to pick the favorite's name.
        /// </summary>
        public RenvaRex.Core.Enums.EntityType Type { get; set; }
        /// <summary>
        /// No change notification; copied as is into FavoriteModel.Id.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// No change notification; becomes the favorite's Name whenever Type is not
        /// EntityType.Location.
        /// </summary>
        public string IdentityName { get; set; }
        /// <summary>
        /// Plain auto-property, so a view bound to it will not refresh if it is set after binding.
        /// </summary>
        public bool IsTextOnly { get; set; }
        /// <summary>
        /// SetProperty stores the value and raises PropertyChanged only when it differs from the
        /// stored one, so setting the same flag twice notifies once.
        /// </summary>
        public bool ShowPrivacy { get => _showPrivacy; set => SetProperty(ref _showPrivacy, value); }
        public bool ShowDateAndTime { get => _showDateAndTime; set => SetProperty(ref _showDateAndTime, value); }
        public bool ShowLocation { get => _showLocation; set => SetProperty(ref _showLocation, value); }
        public bool ShowNotes { get => _showNotes; set => SetProperty(ref _showNotes, value); }
        public string FishSpeciesTitle { get => _fishSpeciesTitle; set => SetProperty(ref _fishSpeciesTitle, value); }
        /// <summary>
        /// Reads and writes _showFishingSpotInfo.
        /// </summary>
        public bool ShowFishingSpotDetails { get => _showFishingSpotInfo; set => SetProperty(ref _showFishingSpotInfo, value); }
        public bool ShowFishingSpotBottomCover { get => _showFishingSpotBottomCover; set => SetProperty(ref _showFishingSpotBottomCover, value); }
        /// <summary>
        /// Reads and writes the same field as ShowGenericPostFishSpecies below.
        /// </summary>
        public bool ShowFishingSpotFishSpecies { get => _showGenericPostFishSpecies; set => SetProperty(ref _showGenericPostFishSpecies, value); }
        public bool ShowFishingSpotMethod { get => _showFishingSpotMethod; set => SetProperty(ref _showFishingSpotMethod, value); }
        public bool ShowCatchDetails { get => _showCatchDetails; set => SetProperty(ref _showCatchDetails, value); }
        public bool ShowCatchFishSpecies { get => _showCatchFishSpecies; set => SetProperty(ref _showCatchFishSpecies, value); }
        public bool ShowProStatsTechnique { get => _showProStatsTechnique; set => SetProperty(ref _showProStatsTechnique, value); }
        public bool ShowProStatsWater { get => _showProStatsWater; set => SetProperty(ref _showProStatsWater, value); }
        public bool ShowProStatsWeather { get => _showProStatsWeather; set => SetProperty(ref _showProStatsWeather, value); }
        public bool ShowCatchUsedTackleGear { get => _showCatchUsedTackleGear; set => SetProperty(ref _showCatchUsedTackleGear, value); }
        public bool ShowFishingReportDetails { get => _showFishingReportDetails; set => SetProperty(ref _showFishingReportDetails, value); }
        public bool ShowFishingReportUsedTackleGear { get => _showFishingReportUsedTackleGear; set => SetProperty(ref _showFishingReportUsedTackleGear, value); }
        public bool ShowFishingReportFishSpecies { get => _showFishingReportFishSpecies; set => SetProperty(ref _showFishingReportFishSpecies, value); }
        public bool ShowFishingReportMethod { get => _showFishingReportMethod; set => SetProperty(ref _showFishingReportMethod, value); }
        /// <summary>
        /// Uses the same field as ShowFishingSpotFishSpecies above, so the two flags can never hold
        /// different values.
        /// </summary>
        public bool ShowGenericPostFishSpecies { get => _showGenericPostFishSpecies; set => SetProperty(ref _showGenericPostFishSpecies, value); }
        /// <summary>
        /// Fully qualified type, but the same List&lt;IdDescriptionWithPhoto&lt;string&gt;&gt; as
        /// the other species lists.
        /// </summary>
        public System.Collections.Generic.List<RenvaRex.Core.Models.FishSpecies.IdDescriptionWithPhoto<string>> GenericPostFishSpecies { get => _genericPostFishSpecies; set => SetProperty(ref _genericPostFishSpecies, value); }
        public bool IsIdentityImageSquare { get => _isIdentityImageSquare; set => SetProperty(ref _isIdentityImageSquare, value); }
        /// <summary>
        /// RichText, as with PostDescription; the other text fields are plain strings.
        /// </summary>
        public RenvaRex.Core.Models.Text.RichText Header { get => _header; set => SetProperty(ref _header, value); }
        public string Subheader { get => _subheader; set => SetProperty(ref _subheader, value); }
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public RenvaRex.Core.Models.Text.RichText PostDescription { get => _postDescription; set => SetProperty(ref _postDescription, value); }
        /// <summary>
        /// A flag only; changing it updates neither LikesCountText nor ShowLikesCount.
        /// </summary>
        public bool Liked { get => _liked; set => SetProperty(ref _liked, value); }
        public RenvaRex.Core.Enums.EntityType IdentityType { get => _identityType; set => SetProperty(ref _identityType, value); }
        public RenvaRex.Core.Models.Imaging.Media IdentityImage { get => _identity; set => SetProperty(ref _identity, value); }
        public string LikesCountText { get => _likeCountText; set => SetProperty(ref _likeCountText, value); }
        public string CommentsCountText { get => _commentsCountText; set => SetProperty(ref _commentsCountText, value); }
        public string SharesCountText { get => _sharesCountText; set => SetProperty(ref _sharesCountText, value); }
        public string CommentsHeader { get => _commentsSectionTitle; set => SetProperty(ref _commentsSectionTitle, value); }
        /// <summary>
        /// Replacing the list raises a notification; changes made inside the current list are seen
        /// by the view only if that list type raises its own collection events.
        /// </summary>
        public System.Collections.Generic.IList<CommentListItem> Comments { get => _comments; set => SetProperty(ref _comments, value); }
        /// <summary>
        /// Allow flags and the matching Show count flags are separate fields, so each must be set
        /// on its own.
        /// </summary>
        public bool AllowComments { get => _allowComments; set => SetProperty(ref _allowComments, value); }
        public bool AllowLikes { get => _allowLikes; set => SetProperty(ref _allowLikes, value); }
        public bool HasInteractions { get => _hasInteractions; set => SetProperty(ref _hasInteractions, value); }
        public string SubtypeString { get => _subtypeString; set => SetProperty(ref _subtypeString, value); }
        public bool ShowLikesCount { get => _showLikesCount; set => SetProperty(ref _showLikesCount, value); }
        public bool ShowCommentsCount { get => _showCommensCount; set => SetProperty(ref _showCommensCount, value); }
        public bool ShowSharesCount { get => _showSharesCount; set => SetProperty(ref _showSharesCount, value); }
        public bool ShowAnalytics { get => _showAnalytics; set => SetProperty(ref _showAnalytics, value); }
        public bool ShowAnalyticsVipBadge { get => _showAnalyticsVipBadge; set => SetProperty(ref _showAnalyticsVipBadge, value); }
        /// <summary>
        /// ToFavoriteModel takes the first entry of this list as the favorite's MapImage; a null or
        /// empty list gives a null MapImage.
        /// </summary>
        public System.Collections.Generic.IList<RenvaRex.Core.Models.Imaging.Media> Media { get => _media; set => SetProperty(ref _media, value); }
        public string BodyOfWater { get => _bodyOfWater; set => SetProperty(ref _bodyOfWater, value); }
        public bool ShowBodyOfWater { get => _showBodyOfWater; set => SetProperty(ref _showBodyOfWater, value); }
        /// <summary>
        /// Passed as MapLocation to the favorite's Location; null here gives a favorite with no
        /// location.
        /// </summary>
        public RenvaRex.Core.Models.Common.Point MapLocation { get => _mapLocation; set => SetProperty(ref _mapLocation, value); }
        /// <summary>
        /// Name of an image resource for the map pin; starts as the value of _mapImageBundleName
        /// unless replaced.
        /// </summary>
        public string MapImageBundleName { get => _mapImageBundleName; set => SetProperty(ref _mapImageBundleName, value); }
        public string MapLocationTitle { get => _mapLocationTitle; set => SetProperty(ref _mapLocationTitle, value); }
        public string MapLocationPrivacy { get => _mapLocationPrivacy; set => SetProperty(ref _mapLocationPrivacy, value); }
        public string MapLocationDescription { get => _mapLocationDescription; set => SetProperty(ref _mapLocationDescription, value); }
        /// <summary>
        /// Title and value are held as two separate strings; the class does no date formatting.
        /// </summary>
        public string DateTimeTitle { get => _dateTimeTitle; set => SetProperty(ref _dateTimeTitle, value); }
        public string DateTimeValue { get => _dateTimeValue; set => SetProperty(ref _dateTimeValue, value); }
        public string Notes { get => _notes; set => SetProperty(ref _notes, value); }
        /// <summary>
        /// Not read by ToFavoriteModel, so the favorite built there carries no favorite state from
        /// this flag.
        /// </summary>
        public bool IsFavorite { get => _isFavorite; set => SetProperty(ref _isFavorite, value); }
        public bool AllowShare { get => _allowShare; set => SetProperty(ref _allowShare, value); }
        public bool AllowFavorite { get => _allowFavorite; set => SetProperty(ref _allowFavorite, value); }
        /// <summary>
        /// Holds another post item for display inside this one; ShowEmbeddedPost is set separately
        /// and is not derived from whether this is null.
        /// </summary>
        public RenvaRex.Core.ViewModels.Home.Feed.Utils.FeedPostItem EmbeddedPost { get => _embeddedPost; set => SetProperty(ref _embeddedPost, value); }
        /// <summary>
        /// An independent flag: it can be true while EmbeddedPost is null, and the class does not
        /// check the pair.
        /// </summary>
        public bool ShowEmbeddedPost { get => _showEmbeddedPost; set => SetProperty(ref _showEmbeddedPost, value); }
        public List<IdDescriptionWithPhoto<string>> FishingSpotFishSpecies { get => _fishingSpotFishSpecies; set => SetProperty(ref _fishingSpotFishSpecies, value); }
        public List<string> FishingSpotBottomCover { get => _fishingSpotBottomCover; set => SetProperty(ref _fishingSpotBottomCover, value); }
        public List<string> FishingSpotMethod { get => _fishingSpotMethod; set => SetProperty(ref _fishingSpotMethod, value); }
        public string FishingSpotType { get => _fishingSpotType; set => SetProperty(ref _fishingSpotType, value); }
        public string FishingSpotLocationType { get => _fishingSpotLocationType; set => SetProperty(ref _fishingSpotLocationType, value); }
        public string FishingSpotBodyOfWater { get => _fishingSpotBodyOfWater; set => SetProperty(ref _fishingSpotBodyOfWater, value); }
        public string FishingSpotBottomStructure { get => _fishingSpotBottomStructure; set => SetProperty(ref _fishingSpotBottomStructure, value); }
        public string FishingSpotWaterDepth { get => _fishingSpotWaterDepth; set => SetProperty(ref _fishingSpotWaterDepth, value); }
        public List<string> FishingReportMethod { get => _fishingReportMethod; set => SetProperty(ref _fishingReportMethod, value); }
        public List<IdDescriptionWithPhoto<string>> FishingReportFishSpecies { get => _fishingReportSpecies; set => SetProperty(ref _fishingReportSpecies, value); }
        public List<GearSummary> FishingReportUsedTackleGear { get => _fishingReportUsedTackleGear; set => SetProperty(ref _fishingReportUsedTackleGear, value); }
        /// <summary>
        /// The one bool among the catch values; the rest are preformatted strings.
        /// </summary>
        public bool CatchIsTrophy { get => _catchIsTrophy; set => SetProperty(ref _catchIsTrophy, value); }
        /// <summary>
        /// Strings such as this are shown as given; the class does not tell null from empty, so any
        /// such handling lies with the view or the code that fills the item.
        /// </summary>
        public string CatchTechnique { get => _catchTechnique; set => SetProperty(ref _catchTechnique, value); }
        public List<IdDescriptionWithPhoto<string>> CatchFishSpecies { get => _catchFishSpecies; set => SetProperty(ref _catchFishSpecies, value); }
        public string CatchWeight { get => _catchWeight; set => SetProperty(ref _catchWeight, value); }
        public string CatchLength { get => _catchLength; set => SetProperty(ref _catchLength, value); }
        public string CatchGirth { get => _catchGirth; set => SetProperty(ref _catchGirth, value); }
        public string CatchFishStatus { get => _catchFishStatus; set => SetProperty(ref _catchFishStatus, value); }
        public List<GearSummary> CatchUsedTackleGear { get => _catchUsedTackleGear; set => SetProperty(ref _catchUsedTackleGear, value); }
        /// <summary>
        /// Technique values sit apart from the catch values, and ShowProStatsTechnique alone is
        /// their visibility flag here.
        /// </summary>
        public string TechniqueFightingTime { get => _techniqueFightingTime; set => SetProperty(ref _techniqueFightingTime, value); }
        public string MethodFishingMethod { get => _methodFishingMethod; set => SetProperty(ref _methodFishingMethod, value); }
        public string TechniqueHookSize { get => _techniqueHookSize; set => SetProperty(ref _techniqueHookSize, value); }
        public string TechniqueBaitSpeed { get => _techniqueBaitSpeed; set => SetProperty(ref _techniqueBaitSpeed, value); }
        public string TechniqueBaitVelocity { get => _techniqueBaitVelocity; set => SetProperty(ref _techniqueBaitVelocity, value); }
        public string TechniqueBaitDirection { get => _techniqueBaitDirection; set => SetProperty(ref _techniqueBaitDirection, value); }
        public string TechniqueCatchWaterDepth { get => _techniqueCatchWaterDepth; set => SetProperty(ref _techniqueCatchWaterDepth, value); }
        /// <summary>
        /// Water values pair with ShowProStatsWater; setting them does not turn that flag on.
        /// </summary>
        public string WaterTemperature { get => _waterTemperature; set => SetProperty(ref _waterTemperature, value); }
        public string WaterSalinityType { get => _waterSalinityType; set => SetProperty(ref _waterSalinityType, value); }
        public string WaterBodyType { get => _waterBodyType; set => SetProperty(ref _waterBodyType, value); }
        public string WaterBottomDepth { get => _waterBottomDepth; set => SetProperty(ref _waterBottomDepth, value); }
        public string WaterFlowRate { get => _waterFlowRate; set => SetProperty(ref _waterFlowRate, value); }
        public string WaterVisibility { get => _waterVisibility; set => SetProperty(ref _waterVisibility, value); }
        public string WaterTidalState { get => _waterTidalState; set => SetProperty(ref _waterTidalState, value); }
        public string WaterMoonPhase { get => _waterMoonPhase; set => SetProperty(ref _waterMoonPhase, value); }
        public string WaterSunset { get => _waterSunset; set => SetProperty(ref _waterSunset, value); }
        public string WaterSunrise { get => _waterSunrise; set => SetProperty(ref _waterSunrise, value); }
        public string WaterMoonrise { get => _waterMoonrise; set => SetProperty(ref _waterMoonrise, value); }
        public string WaterMoonset { get => _waterMoonset; set => SetProperty(ref _waterMoonset, value); }
        /// <summary>
        /// Weather values pair with ShowProStatsWeather in the same way, with no link between value
        /// and flag in this class.
        /// </summary>
        public string WeatherAirTemperature { get => _weatherAirTemperature; set => SetProperty(ref _weatherAirTemperature, value); }
        public string WeatherAirPressure { get => _weatherAirPressure; set => SetProperty(ref _weatherAirPressure, value); }
        public string WeatherHumidity { get => _weatherHumidity; set => SetProperty(ref _weatherHumidity, value); }
        public string WeatherDewPoint { get => _weatherDewPoint; set => SetProperty(ref _weatherDewPoint, value); }
        public string WeatherHeatIndex { get => _weatherHeatIndex; set => SetProperty(ref _weatherHeatIndex, value); }
        public string WeatherCloudCover { get => _weatherCloudCover; set => SetProperty(ref _weatherCloudCover, value); }
        public string WeatherVisibility { get => _weatherVisibility; set => SetProperty(ref _weatherVisibility, value); }
        public string WeatherPrecipitation { get => _weatherPrecipitation; set => SetProperty(ref _weatherPrecipitation, value); }
        public string WeatherWindSpeed { get => _weatherWindSpeed; set => SetProperty(ref _weatherWindSpeed, value); }
        public string WeatherWindDirection { get => _weatherWindDirection; set => SetProperty(ref _weatherWindDirection, value); }
        public string WeatherWindChill { get => _weatherWindChill; set => SetProperty(ref _weatherWindChill, value); }
        public string WeatherCondition { get => _weatherCondition; set => SetProperty(ref _weatherCondition, value); }
        /// <summary>
        /// A display flag with no backing data of its own in this class.
        /// </summary>
        public bool ShowStaffPickBadge { get => _showStaffPickBadge; set => SetProperty(ref _showStaffPickBadge, value); }
        /// <summary>
        /// Replacing the sequence raises a notification; the class never enumerates it itself.
        /// </summary>
        public System.Collections.Generic.IEnumerable<RenvaRex.Core.Models.Imaging.Media> HighlightedUsersPhotos { get => _highlightedUsersPhotos; set => SetProperty(ref _highlightedUsersPhotos, value); }
        /// <summary>
        /// Builds a FavoriteModel from this item's current values; it reads only Id, Type, Title,
        /// IdentityName, MapLocation and Media.
        /// </summary>
        public FavoriteModel ToFavoriteModel()
        {
            // Name depends on Type: for Type Location with Title "Lake" and IdentityName "Ann" the
            // Name is "Lake", and for any other Type the same values give "Ann". MapImage uses ?.
            // and FirstOrDefault, so a null Media and an empty one both give null instead of
            // throwing.
            FavoriteModel favoriteModel = new FavoriteModel()
            {
                Id = Id,
                Type = Type,
                Name = Type == EntityType.Location ? Title : IdentityName,
                Location = MapLocation,
                MapImage = Media?.FirstOrDefault()
            };

            // A new FavoriteModel is made on every call, so later changes to this item do not
            // reach one already returned.
            return favoriteModel;
        }
    }
}
