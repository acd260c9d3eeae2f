namespace RenvaRex.Core.Models.Post;

using Attributes;
using Catches;
using Common;
using Feed;
using FishSpecies;
using Imaging;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using TackleGear;
using static Common.Privacy;

/// <summary>
/// Supplies the required information, to add a catch.
/// </summary>
public class Catch : PostBase
{
    /// <summary>
    /// Every Catch starts as EntityType.Catch, whichever constructor runs. The setter lets a stored
    /// value replace it, and Clone carries that value over.
    /// </summary>
    public override Enums.EntityType Type { get; set; } = Enums.EntityType.Catch;

    /// <summary>
    /// Initializes an instance of <see cref="Catch"/> with default values.
    /// </summary>
    public Catch() : base("INVALID ID")
    {
    }

    /// <summary>
    /// Initializes an instance of <see cref="Catch"/> with User Id and Catch Id.
    /// </summary>
    /// <param name="userId">Id of the User</param>
    /// <param name="id">Id of the Catch</param>
    public Catch(string userId, string id) : base(userId)
    {
        // This constructor sets the catch Id after the base class has taken the user id. The
        // parameterless constructor sets neither, and it leaves Id and Media unassigned in this
        // class.
        Id = id;
        // New catches start with an empty media list, so callers can add to it without a null
        // check. Objects made by the parameterless constructor get no list here.
        Media = new List<Media>();
        // Catches made with ids are public until changed. The parameterless constructor does not
        // set Privacy in this class.
        Privacy = new Privacy() { Type = PrivacyType.Public };
    }

    /// <summary>
    /// Get or sets the Capture Date Time of the Catch
    /// </summary>
    public long CaptureDateTime { get; set; }

    /// <summary>
    /// Carries no entry metadata and is not put on the feed item. Clone is the only method here
    /// that carries it.
    /// </summary>
    public bool IsTrophyCatch { get; set; }

    /// <summary>
    /// Gets or sets the Weight of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Common_Weight",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.Weight,
        StorageUnitType = PostMetaData.StorageUnits.Grams,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Kilogram,
        MinValue = 0F,
        Step = 0.25F,
        MaxValue = 1250F,
        Section = 0,
        Row = 0
    )]
    public double? Weight { get; set; }

    /// <summary>
    /// Gets or sets the Length of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Common_Length",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.Size,
        StorageUnitType = PostMetaData.StorageUnits.Centimeter,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Centimeter,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 300F,
        Section = 0,
        Row = 1
    )]
    public double? Length { get; set; }

    /// <summary>
    /// Gets or sets the Girth of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Common_Girth",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.Size,
        StorageUnitType = PostMetaData.StorageUnits.Centimeter,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Centimeter,
        MinValue = 0F,
        Step = 0.25F,
        MaxValue = 50F,
        Section = 0,
        Row = 2
    )]
    public double? Girth { get; set; }

    /// <summary>
    /// Gets or sets the Fishing Status of the Catch
    /// </summary>
    [PostMetaData(
        Caption = nameof(FishStatus),
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.FishStatus),
        Section = 0,
        Row = 3
    )]
    public IdDescription<int> FishStatus { get; set; }

    /// <summary>
    /// Gets or sets the fight time of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_FightTime",
        PropertyType = PostMetaData.ModelPropertyTypes.Int32Nullable,
        EntryType = PostMetaData.EntryTypes.DurationPicker,
        StorageUnitType = PostMetaData.StorageUnits.Seconds,
        MinValue = 0F,
        MaxValue = 360F,
        Step = 1F,
        Section = 1,
        Row = 0
    )]
    public int? FightingTime { get; set; }

    /// <summary>
    /// Gets or sets the Fishing Method of the Catch
    /// </summary>
    [PostMetaData(
        Caption = nameof(FishingMethod),
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.FishingMethod),
        Section = 1,
        Row = 1
    )]
    [JsonProperty("FishingTechnique")]
    public IdDescription<int> FishingMethod { get; set; }

    /// <summary>
    /// Gets or sets the Hook Size of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_HookSize",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.HookSize),
        Section = 1,
        Row = 4
    )]
    public IdDescription<int> HookSize { get; set; }

    /// <summary>
    /// Gets or sets the Bait Speed of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_BaitSpeed",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.Bait_Speed),
        Section = 1,
        Row = 6
    )]
    public IdDescription<int> BaitSpeed { get; set; }

    /// <summary>
    /// Gets or sets the Bait Velocity of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_BaitVelocity",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.SlowSpeed,
        StorageUnitType = PostMetaData.StorageUnits.MetersPerSecond,
        Step = .25F,
        MinValue = 0F,
        MaxValue = 10F,
        Section = 1,
        Row = 7
    )]
    public double? BaitVelocity { get; set; }

    /// <summary>
    /// Gets or sets the Bait Direction of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_BaitDirection",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.Bait_Direction),
        Section = 1,
        Row = 8
    )]
    public IdDescription<int> BaitDirection { get; set; }

    /// <summary>
    /// The depth at which the fish was taken, kept in meters. The picker allows 0 to 200 in steps
    /// of 1, which is 201 values. It has the same limits as BottomDepth, but it sits in section 1
    /// with the bait fields rather than in the water section.
    /// </summary>
    [PostMetaData(
        Caption = "Catch_CatchWaterDepth",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        StorageUnitType = PostMetaData.StorageUnits.Meters,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 200F,
        EntryType = PostMetaData.EntryTypes.Depth,
        Section = 1,
        Row = 9
    )]
    public double? CatchWaterDepth { get; set; }

    /// <summary>
    /// Gets or sets the UniqueID of the Tournament
    /// </summary>
    public IdDescription<string> Tournament { get; set; }

    /// <summary>
    /// Gets or sets the Challenge UniqueID
    /// </summary>
    public string ChallengesNBadgesId { get; set; }

    /// <summary>
    /// Has no entry metadata and is not part of the feed item. Clone is the only method here that
    /// copies it.
    /// </summary>
    public string BucketId { get; set; }

    /// <summary>
    /// Gets or sets the Temperature of the Water body where the Catch is placed
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WaterTemperature",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        StorageUnitType = PostMetaData.StorageUnits.Celcuis,
        Default = 22,
        MinValue = -5,
        Step = 1F,
        MaxValue = 40F,
        EntryType = PostMetaData.EntryTypes.TemperaturePicker,
        Section = 2,
        Row = 0
    )]
    public double? WaterTemperature { get; set; }

    /// <summary>
    /// Gets or sets the Salinity Type of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WaterType",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.SalinityType),
        Section = 2,
        Row = 1
    )]
    public IdDescription<int> SalinityType { get; set; }

    /// <summary>
    /// Gets or sets the Body Of Water Type of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WaterBodyType",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.WaterBodyType),
        Section = 2,
        Row = 2
    )]
    public IdDescription<int> WaterBodyType { get; set; }

    /// <summary>
    /// Gets or sets the Body Of Water Depth of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_BottomDepth",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        StorageUnitType = PostMetaData.StorageUnits.Meters,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 200F,
        EntryType = PostMetaData.EntryTypes.Depth,
        Section = 2,
        Row = 3
    )]
    public double? BottomDepth { get; set; }

    /// <summary>
    /// Gets or sets the Water Flow Rate of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WaterFlowRate",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.WaterCurrent,
        StorageUnitType = PostMetaData.StorageUnits.MetersPerSecond,
        Step = .25f,
        MinValue = 0f,
        MaxValue = 10f,
        Section = 2,
        Row = 5
    )]
    public double? WaterFlowRate { get; set; }

    /// <summary>
    /// Gets or sets the Visibility of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WaterVisibility",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.WaterVisibility),
        Section = 2,
        Row = 6
    )]
    public IdDescription<int> WaterVisibility { get; set; }

    /// <summary>
    /// Gets or sets the body of Water Tidal State of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Tidal_State",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.TidalState),
        Section = 2,
        Row = 7
    )]
    public IdDescription<int> TidalState { get; set; }

    /// <summary>
    /// Gets or sets the Moon Phase of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Moon_Phase",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionFloat,
        EnumOptions = typeof(Enums.MoonPhase),
        Section = 2,
        Row = 8
    )]
    public IdDescription<float> MoonPhase { get; set; }

    /// <summary>
    /// Gets or sets the Sunset time of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Sunset",
        PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
        PickerType = PostMetaData.PickerTypes.Time_Picker,
        StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
        Section = 2,
        Row = 8
    )]
    public string Sunset { get; set; }

    /// <summary>
    /// Gets or sets the Sunrise time of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Sunrise",
        PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
        PickerType = PostMetaData.PickerTypes.Time_Picker,
        StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
        Section = 2,
        Row = 9
    )]
    public string Sunrise { get; set; }

    /// <summary>
    /// Gets or sets the Moonrise time of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Moonrise",
        PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
        PickerType = PostMetaData.PickerTypes.Time_Picker,
        StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
        Section = 2,
        Row = 10
    )]
    public string Moonrise { get; set; }

    /// <summary>
    /// Gets or set the Moonset time of the Catch
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Moonset",
        PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
        PickerType = PostMetaData.PickerTypes.Time_Picker,
        StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
        Section = 2,
        Row = 11
    )]
    public string Moonset { get; set; }

    /// <summary>
    /// Gets or sets the Air Temperature of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_AirTemperature",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.TemperaturePicker,
        Default = 22,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
        StorageUnitType = PostMetaData.StorageUnits.Celcuis,
        MinValue = -40,
        Step = 1F,
        MaxValue = 60F,
        Section = 3,
        Row = 0
    )]
    public double? AirTemperature { get; set; }

    /// <summary>
    /// Gets or sets the Barometric Pressure of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_AirPressure",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.AirPressure,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Millibar,
        StorageUnitType = PostMetaData.StorageUnits.Millibar,
        MinValue = 900,
        Step = .5f,
        MaxValue = 1100F,
        Section = 3,
        Row = 1
    )]
    public double? AirPressure { get; set; }

    /// <summary>
    /// Gets or sets the Humidity of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Humidity",
        PropertyType = PostMetaData.ModelPropertyTypes.Float,
        EntryType = PostMetaData.EntryTypes.Humidity,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Percent,
        StorageUnitType = PostMetaData.StorageUnits.Percent,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 100F,
        Section = 3,
        Row = 2
    )]
    public double? Humidity { get; set; }

    /// <summary>
    /// Gets or sets the Dewpoint of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Dewpoint",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.TemperaturePicker,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
        StorageUnitType = PostMetaData.StorageUnits.Celcuis,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 40F,
        Section = 3,
        Row = 3
    )]
    public double? DewPoint { get; set; }

    /// <summary>
    /// Gets or sets Heat Index of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_HeatIndex",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.TemperaturePicker,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
        StorageUnitType = PostMetaData.StorageUnits.Celcuis,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 60F,
        Section = 3,
        Row = 4
    )]
    public double? HeatIndex { get; set; }

    /// <summary>
    /// Gets or sets the Cloud Cover of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_CloudCover",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.CloudCover),
        Section = 3,
        Row = 5
    )]
    public IdDescription<int> CloudCover { get; set; }

    /// <summary>
    /// Gets or sets the Visibility of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Visibility",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.Distance,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Kilometer,
        StorageUnitType = PostMetaData.StorageUnits.Meters,
        MinValue = 0F,
        Step = 1F,
        MaxValue = 10F,
        Section = 3,
        Row = 6
    )]
    public double? Visibility { get; set; }

    /// <summary>
    /// Gets or sets the Precipitation of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_Precipitation",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionFloat,
        EnumOptions = typeof(Enums.Precipitation),
        Section = 3,
        Row = 7
    )]
    public IdDescription<float> Precipitation { get; set; }

    /// <summary>
    /// Gets or sets the Wind Speed of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WindSpeed",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.WindSpeed),
        Section = 3,
        Row = 8
    )]
    public IdDescription<int> WindSpeed { get; set; }

    /// <summary>
    /// Gets or sets the Wind Direction of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WindDirection",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.WindDir),
        Section = 3,
        Row = 9
    )]
    public IdDescription<int> WindDirection { get; set; }

    /// <summary>
    /// Gets or sets the Wind Chill of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WindChill",
        PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
        EntryType = PostMetaData.EntryTypes.TemperaturePicker,
        MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis, StorageUnitType = PostMetaData.StorageUnits.Celcuis,
        MinValue = -50F,
        Step = 1F,
        MaxValue = 60,
        Section = 3,
        Row = 10
    )]
    public double? WindChill { get; set; }

    /// <summary>
    /// Gets or sets the Weather Condition of the Location
    /// </summary>
    [PostMetaData(
        Caption = "Catch_WeatherCondition",
        PropertyType = PostMetaData.ModelPropertyTypes.IdDescriptionInt,
        EnumOptions = typeof(Enums.WeatherCondition),
        Section = 3,
        Row = 11
    )]
    public IdDescription<int> WeatherCondition { get; set; }

    /// <summary>
    /// The forecast list has no entry metadata and is not part of the feed item. Clone assigns this
    /// same list to the copy rather than a new one, unlike Media.
    /// </summary>
    public IList<Weather.Weather> Forecast { get; set; }

    /// <summary>
    /// Fixes the JSON key at "FishSpecies", so renaming the property does not change the stored
    /// name. FishingMethod works the same way and is written as "FishingTechnique".
    /// </summary>
    [JsonProperty(PropertyName = "FishSpecies")]
    public IdDescriptionWithPhoto<string> FishSpecies { get; set; }

    /// <summary>
    /// Builds the feed entry for this catch. Type is always Catch here, whatever the Type property
    /// holds. Media and LocationInfo are handed over as the same instances, so changes made through
    /// the feed item reach this catch. Comments, by contrast, go into a new list.
    /// </summary>
    public override FeedItem GetFeedItem()
    {
        // The feed date is CaptureDateTime only when it is above zero. A catch whose capture time
        // was never set (0) or is negative shows its CreationDate instead. A catch holds at most
        // one species. When FishSpecies is null, the feed gets an empty species text, a null
        // PostFishSpecies list and a count of 0; otherwise it gets the description, a one-item
        // list and a count of 1. A null UsedTackleGear counts as 0.
        return new FeedItem
        {
            Media = Media,
            RichDescription = RichDescription,
            Location = this.LocationInfo?.Coordinates?.ToPoint(),
            Comments = this.Comments?.ToList(),
            IsFavorite = this.IsFavorite,
            LikeFlag = this.LikeFlag,
            LikesCount = this.LikesCount,
            CommentsCount = this.CommentsCount,
            DisallowComments = this.DisallowComments,
            DisallowLikes = this.DisallowLikes,
            LocationInfo = this.LocationInfo,
            FishSpecies = FishSpecies == null ? string.Empty : FishSpecies.Description,
            DateTime = CaptureDateTime > 0 ? CaptureDateTime : CreationDate,
            CreationDate = CreationDate,
            Type = Enums.EntityType.Catch,
            Id = Id,
            UserId = UserId,
            IdentityAccountLevel = this.IdentityAccountLevel,
            IdentityName = this.IdentityName,
            IdentityId = this.IdentityId,
            IdentityImage = this.IdentityImage,
            IdentityType = this.IdentityType,
            UpdateDate = this.UpdateDate,
            Privacy = this.Privacy,
            Community = this.Community,
            CommunityType = this.CommunityType,
            PostFishSpecies = FishSpecies == null ? null : new() { FishSpecies },
            FishSpeciesCount = FishSpecies == null ? 0 : 1,
            UsedTackleGearCount = UsedTackleGear?.Count ?? 0
        };
    }

    /// <summary>
    /// Copies this catch into a new Catch built with the parameterless constructor, so every value
    /// comes from the assignments below. Only Media, Comments and UsedTackleGear get new lists, and
    /// only LocationInfo is cloned through its own Clone. Every other member is assigned as is, so
    /// reference-typed values such as Forecast and FishSpecies are shared with the original.
    /// </summary>
    public override PostBase Clone()
    {
        // Type is copied as well, so a clone keeps whatever Type this instance was given rather
        // than resetting it to Catch. Adding a property to Catch needs a matching line here, or
        // the clone silently leaves it at its default.
        return new Catch
        {
            Media = Media?.ToList(),
            RichDescription = RichDescription,
            Comments = Comments?.ToList(),
            LikeFlag = LikeFlag,
            LikesCount = LikesCount,
            CommentsCount = CommentsCount,
            DisallowComments = DisallowComments,
            DisallowLikes = DisallowLikes,
            LocationInfo = LocationInfo?.Clone(),
            FishSpecies = FishSpecies,
            CaptureDateTime = CaptureDateTime,
            CreationDate = CreationDate,
            Id = Id,
            UserId = UserId,
            IsFavorite = IsFavorite,
            IdentityAccountLevel = IdentityAccountLevel,
            IdentityName = IdentityName,
            IdentityId = IdentityId,
            IdentityImage = IdentityImage,
            IdentityType = IdentityType,
            UpdateDate = UpdateDate,
            Privacy = Privacy,
            Community = Community,
            CommunityType = CommunityType,
            AirPressure = AirPressure,
            AirTemperature = AirTemperature,
            BaitDirection = BaitDirection,
            BaitSpeed = BaitSpeed,
            BaitVelocity = BaitVelocity,
            BodyOfWater = BodyOfWater,
            BottomDepth = BottomDepth,
            BucketId = BucketId,
            CatchWaterDepth = CatchWaterDepth,
            ChallengesNBadgesId = ChallengesNBadgesId,
            CloudCover = CloudCover,
            DeleteDate = DeleteDate,
            DewPoint = DewPoint,
            FightingTime = FightingTime,
            FirstNote = FirstNote,
            FishingMethod = FishingMethod,
            FishStatus = FishStatus,
            Forecast = Forecast,
            Girth = Girth,
            HeatIndex = HeatIndex,
            HookSize = HookSize,
            Humidity = Humidity,
            InsertionDate = InsertionDate,
            IsDeleted = IsDeleted,
            IsFollowingUser = IsFollowingUser,
            IsTrophyCatch = IsTrophyCatch,
            Length = Length,
            LocationPrivacy = LocationPrivacy,
            MoonPhase = MoonPhase,
            Moonrise = Moonrise,
            Moonset = Moonset,
            Notes = Notes,
            Type = Type,
            Precipitation = Precipitation,
            SalinityType = SalinityType,
            Sunrise = Sunrise,
            Sunset = Sunset,
            TidalState = TidalState,
            Tournament = Tournament,
            UsedTackleGear = UsedTackleGear?.ToList(),
            Visibility = Visibility,
            WaterBodyType = WaterBodyType,
            WaterFlowRate = WaterFlowRate,
            WaterTemperature = WaterTemperature,
            WaterVisibility = WaterVisibility,
            WeatherCondition = WeatherCondition,
            Weight = Weight,
            WindChill = WindChill,
            WindDirection = WindDirection,
            WindSpeed = WindSpeed
        };
    }

    /// <summary>
    /// Gives a short view holding only Id, Media and UpdateDate. All other fields are dropped.
    /// </summary>
    public CatchSummaryModel GetCatchSummary()
    {
        // Media is the same list instance as on this catch, not a copy, so edits to either list
        // show in both.
        return new()
        {
            Id = Id,
            Media = Media,
            UpdateDate = UpdateDate
        };
    }
}
