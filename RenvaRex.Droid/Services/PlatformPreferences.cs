/*
 * Every typed property reads and writes a key equal to its own name through a few private helpers,
 * so renaming a property changes its key and leaves the old value unread. Strings, dates and
 * objects all end up as strings via SetString, where null removes the key, which is why a cleared
 * value reads back as its default rather than as an empty value. Every write goes through Edit,
 * which applies one editor change at a time. The raw GetString, SetString, GetLong and SetLong
 * methods share the same file and key space as the properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using RenvaRex.Core;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Home.Feed.Components;
using Newtonsoft.Json;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// The app's preferences, kept in the application's shared preferences so the signed-in
    /// session, settings and hints survive a restart. Plain values are stored as they are, dates
    /// as round-trip text and objects as JSON; each read gives a new copy of an object, so a
    /// change to it is kept only once it is set back. A value that is not stored reads as its
    /// default: null, false, 0, an empty list, or new settings; the user's units default to the
    /// device region's measurement system.
    /// </summary>
    public class PlatformPreferences : IPreferences
    {
        /// <summary>
        /// The file name of the preferences; values written under another name are not seen here.
        /// </summary>
        private const string PreferencesName = "renvarex_preferences";

        private readonly ISharedPreferences _sharedPreferences;

        public PlatformPreferences()
        {
            // The application context is used, so this instance is not tied to any activity's
            // lifetime.
            _sharedPreferences = Android.App.Application.Context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        #region Account

        public string AccessToken
        {
            get => GetString(nameof(AccessToken), null);
            set => SetString(nameof(AccessToken), value);
        }

        /// <summary>
        /// Stored as round-trip text, so a UTC value comes back with DateTimeKind.Utc rather than
        /// as local time.
        /// </summary>
        public DateTime? AccessTokenExpirationUtcDate
        {
            get => GetDate(nameof(AccessTokenExpirationUtcDate));
            set => SetDate(nameof(AccessTokenExpirationUtcDate), value);
        }

        public string RefreshToken
        {
            get => GetString(nameof(RefreshToken), null);
            set => SetString(nameof(RefreshToken), value);
        }

        public string DeviceInstallationId
        {
            get => GetString(nameof(DeviceInstallationId), null);
            set => SetString(nameof(DeviceInstallationId), value);
        }

        public string PushNotificationToken
        {
            get => GetString(nameof(PushNotificationToken), null);
            set => SetString(nameof(PushNotificationToken), value);
        }

        public string UserId
        {
            get => GetString(nameof(UserId), null);
            set => SetString(nameof(UserId), value);
        }

        public string UserName
        {
            get => GetString(nameof(UserName), null);
            set => SetString(nameof(UserName), value);
        }

        public string Email
        {
            get => GetString(nameof(Email), null);
            set => SetString(nameof(Email), value);
        }

        public string FirstName
        {
            get => GetString(nameof(FirstName), null);
            set => SetString(nameof(FirstName), value);
        }

        public string LastName
        {
            get => GetString(nameof(LastName), null);
            set => SetString(nameof(LastName), value);
        }

        public Media ProfileMedia
        {
            // Setting null removes the key, so the next read gets the null default again.
            get => GetObject<Media>(nameof(ProfileMedia), () => null);
            set => SetObject(nameof(ProfileMedia), value);
        }

        public bool IsAccountVerified
        {
            get => GetBool(nameof(IsAccountVerified));
            set => SetBool(nameof(IsAccountVerified), value);
        }

        public DateTime? RegistrationDate
        {
            get => GetDate(nameof(RegistrationDate));
            set => SetDate(nameof(RegistrationDate), value);
        }

        public DateTime? FirstAppOpenDate
        {
            get => GetDate(nameof(FirstAppOpenDate));
            set => SetDate(nameof(FirstAppOpenDate), value);
        }

        public bool CanUploadVideo
        {
            get => GetBool(nameof(CanUploadVideo));
            set => SetBool(nameof(CanUploadVideo), value);
        }

        public IList<FAPageSummary> FAPages
        {
            // A stored JSON "null" also falls back to the empty list through the null check in
            // GetObject.
            get => GetObject<List<FAPageSummary>>(nameof(FAPages), () => new List<FAPageSummary>());
            set => SetObject(nameof(FAPages), value);
        }

        public IPreferencesModel UserPreferences
        {
            // The default is worked out on each read and not stored, so until a value is set it
            // follows the device region: a region where IsMetric is false gives the USA system.
            get => GetObject<PreferencesModel>(nameof(UserPreferences),
                () => PreferencesModel.For(RegionInfo.CurrentRegion.IsMetric ? MeasurementSystem.Metric : MeasurementSystem.USA));
            // The value is serialized with its runtime type but always read back as
            // PreferencesModel, so only what PreferencesModel can hold survives a round trip.
            set => SetObject(nameof(UserPreferences), value);
        }

        #endregion

        #region Fishing region

        public FishingRegionModel FishingRegion
        {
            get => GetObject<FishingRegionModel>(nameof(FishingRegion), () => null);
            set => SetObject(nameof(FishingRegion), value);
        }

        /// <summary>
        /// This checks only that the key exists: setting FishingRegion to null removes it and makes
        /// this false, while stored JSON that fails to parse still counts as set even though
        /// FishingRegion reads null.
        /// </summary>
        public bool IsRegionSet => _sharedPreferences.Contains(nameof(FishingRegion));

        public float LocalFeedRadius
        {
            // Stored as a float; 0 is returned when no radius has been saved.
            get => _sharedPreferences.GetFloat(nameof(LocalFeedRadius), 0);
            set => Edit(editor => editor.PutFloat(nameof(LocalFeedRadius), value));
        }

        public bool IsFreshWaterAngler
        {
            get => GetBool(nameof(IsFreshWaterAngler));
            set => SetBool(nameof(IsFreshWaterAngler), value);
        }

        public bool IsSaltWaterAngler
        {
            get => GetBool(nameof(IsSaltWaterAngler));
            set => SetBool(nameof(IsSaltWaterAngler), value);
        }

        public bool IncludeFreshWater
        {
            get => GetBool(nameof(IncludeFreshWater));
            set => SetBool(nameof(IncludeFreshWater), value);
        }

        public bool IncludeSaltWater
        {
            get => GetBool(nameof(IncludeSaltWater));
            set => SetBool(nameof(IncludeSaltWater), value);
        }

        public bool OnlyGamefish
        {
            get => GetBool(nameof(OnlyGamefish));
            set => SetBool(nameof(OnlyGamefish), value);
        }

        #endregion

        #region App state

        public FeedsType LastOpenFeed
        {
            // The enum is stored as its int value, so an absent key reads as the member with value
            // 0, and renumbering FeedsType members would change what stored values mean.
            get => (FeedsType)_sharedPreferences.GetInt(nameof(LastOpenFeed), 0);
            set => Edit(editor => editor.PutInt(nameof(LastOpenFeed), (int)value));
        }

        public FeedVipUnlockedSettings FeedVipUnlockedSettings
        {
            // The type given to GetObject is inferred from the default factory, here
            // FeedVipUnlockedSettings.
            get => GetObject(nameof(FeedVipUnlockedSettings), () => new FeedVipUnlockedSettings());
            set => SetObject(nameof(FeedVipUnlockedSettings), value);
        }

        public MapDataSettings MapSettings
        {
            get => GetObject(nameof(MapSettings), () => new MapDataSettings());
            set => SetObject(nameof(MapSettings), value);
        }

        public MapModesSettings MapModesSettings
        {
            get => GetObject(nameof(MapModesSettings), () => new MapModesSettings());
            set => SetObject(nameof(MapModesSettings), value);
        }

        public IList<MapLayerType> UsedMapLayers
        {
            get => GetObject<List<MapLayerType>>(nameof(UsedMapLayers), () => new List<MapLayerType>());
            set => SetObject(nameof(UsedMapLayers), value);
        }

        public IList<MapType> UsedMapTypes
        {
            get => GetObject<List<MapType>>(nameof(UsedMapTypes), () => new List<MapType>());
            set => SetObject(nameof(UsedMapTypes), value);
        }

        public AuthorizationStatus LastLocationServicesStatus
        {
            // Like LastOpenFeed, an absent key reads as the AuthorizationStatus member with value
            // 0.
            get => (AuthorizationStatus)_sharedPreferences.GetInt(nameof(LastLocationServicesStatus), 0);
            set => Edit(editor => editor.PutInt(nameof(LastLocationServicesStatus), (int)value));
        }

        public DateTime? LastRequestForLocationAuthorization
        {
            get => GetDate(nameof(LastRequestForLocationAuthorization));
            set => SetDate(nameof(LastRequestForLocationAuthorization), value);
        }

        public bool? IsPurchaseSupported
        {
            // Three states: no key reads null, which callers can tell apart from a stored false.
            get => _sharedPreferences.Contains(nameof(IsPurchaseSupported)) ? GetBool(nameof(IsPurchaseSupported)) : null;
            // Setting null removes the key rather than storing false, so the next read is null
            // again.
            set => Edit(editor => value.HasValue
                ? editor.PutBoolean(nameof(IsPurchaseSupported), value.Value)
                : editor.Remove(nameof(IsPurchaseSupported)));
        }

        public bool LogPendingPurchases
        {
            get => GetBool(nameof(LogPendingPurchases));
            set => SetBool(nameof(LogPendingPurchases), value);
        }

        public bool IsMapDiagnosticsActive
        {
            get => GetBool(nameof(IsMapDiagnosticsActive));
            set => SetBool(nameof(IsMapDiagnosticsActive), value);
        }

        public bool NotificationPopUpShown
        {
            get => GetBool(nameof(NotificationPopUpShown));
            set => SetBool(nameof(NotificationPopUpShown), value);
        }

        public bool HasCompletedOnboarding
        {
            get => GetBool(nameof(HasCompletedOnboarding));
            set => SetBool(nameof(HasCompletedOnboarding), value);
        }

        public bool HasAskedForContactsPermissions
        {
            get => GetBool(nameof(HasAskedForContactsPermissions));
            set => SetBool(nameof(HasAskedForContactsPermissions), value);
        }

        public bool HasDeniedFacebookPermissions
        {
            get => GetBool(nameof(HasDeniedFacebookPermissions));
            set => SetBool(nameof(HasDeniedFacebookPermissions), value);
        }

        /// <summary>
        /// Kept in memory only, so every start of the app begins with false.
        /// </summary>
        public bool HasShownAnyGlobalCommunicationInThisSession { get; set; }

        public bool HasShownMapManageQuickActionsTooltip
        {
            get => GetBool(nameof(HasShownMapManageQuickActionsTooltip));
            set => SetBool(nameof(HasShownMapManageQuickActionsTooltip), value);
        }

        public bool HasShownMapModesTooltip
        {
            get => GetBool(nameof(HasShownMapModesTooltip));
            set => SetBool(nameof(HasShownMapModesTooltip), value);
        }

        /// <summary>
        /// Like every flag read through GetBool, this reads false on a fresh install until
        /// something sets it to true.
        /// </summary>
        public bool IsFirstMapMode
        {
            get => GetBool(nameof(IsFirstMapMode));
            set => SetBool(nameof(IsFirstMapMode), value);
        }

        public bool IsFirstTimeInMyGroupAbout
        {
            get => GetBool(nameof(IsFirstTimeInMyGroupAbout));
            set => SetBool(nameof(IsFirstTimeInMyGroupAbout), value);
        }

        public bool IsFirstTimeLocalIntelFilterByMonth
        {
            get => GetBool(nameof(IsFirstTimeLocalIntelFilterByMonth));
            set => SetBool(nameof(IsFirstTimeLocalIntelFilterByMonth), value);
        }

        public bool IsFirstTimeLocalIntelFilterEvenMore
        {
            get => GetBool(nameof(IsFirstTimeLocalIntelFilterEvenMore));
            set => SetBool(nameof(IsFirstTimeLocalIntelFilterEvenMore), value);
        }

        public bool IsFirstTimeLocalIntelHowItsCaught
        {
            get => GetBool(nameof(IsFirstTimeLocalIntelHowItsCaught));
            set => SetBool(nameof(IsFirstTimeLocalIntelHowItsCaught), value);
        }

        public bool IsFirstTimeLocalIntelSelectSpecies
        {
            get => GetBool(nameof(IsFirstTimeLocalIntelSelectSpecies));
            set => SetBool(nameof(IsFirstTimeLocalIntelSelectSpecies), value);
        }

        #endregion

        #region Recently used

        public IList<RecentlyUsedEntity> RecentlyUsedFishSpecies
        {
            // The list is stored as a JSON array, so its order is kept from write to read.
            get => GetObject<List<RecentlyUsedEntity>>(nameof(RecentlyUsedFishSpecies), () => new List<RecentlyUsedEntity>());
            set => SetObject(nameof(RecentlyUsedFishSpecies), value);
        }

        public IList<RecentlyUsedEntity> RecentlyUsedBodiesOfWater
        {
            get => GetObject<List<RecentlyUsedEntity>>(nameof(RecentlyUsedBodiesOfWater), () => new List<RecentlyUsedEntity>());
            set => SetObject(nameof(RecentlyUsedBodiesOfWater), value);
        }

        public IList<RecentlyUsedEntity> RecentlyUsedTackleGear
        {
            get => GetObject<List<RecentlyUsedEntity>>(nameof(RecentlyUsedTackleGear), () => new List<RecentlyUsedEntity>());
            set => SetObject(nameof(RecentlyUsedTackleGear), value);
        }

        public IList<RecentlyUsedEntity> RecentlyUsedUsers
        {
            get => GetObject<List<RecentlyUsedEntity>>(nameof(RecentlyUsedUsers), () => new List<RecentlyUsedEntity>());
            set => SetObject(nameof(RecentlyUsedUsers), value);
        }

        public IList<RecentlyUsedSearch<MapSearchModel>> RecentlyUsedMapSearch
        {
            get => GetObject<List<RecentlyUsedSearch<MapSearchModel>>>(nameof(RecentlyUsedMapSearch), () => new List<RecentlyUsedSearch<MapSearchModel>>());
            set => SetObject(nameof(RecentlyUsedMapSearch), value);
        }

        public IList<RecentlyUsedSearch<GearSummary>> RecentlyUsedTackleGearSearch
        {
            get => GetObject<List<RecentlyUsedSearch<GearSummary>>>(nameof(RecentlyUsedTackleGearSearch), () => new List<RecentlyUsedSearch<GearSummary>>());
            set => SetObject(nameof(RecentlyUsedTackleGearSearch), value);
        }

        #endregion

        #region Raw values

        /// <summary>
        /// No type check is made here; the same key may also be used by a typed property above,
        /// which would then share this value.
        /// </summary>
        public string GetString(string key, string defaultValue) => _sharedPreferences.GetString(key, defaultValue);

        /// <summary>
        /// A null value removes the key.
        /// </summary>
        public void SetString(string key, string value)
            => Edit(editor => value == null ? editor.Remove(key) : editor.PutString(key, value));

        public long GetLong(string key, long defaultValue) => _sharedPreferences.GetLong(key, defaultValue);

        /// <summary>
        /// Unlike SetString there is no removal case; every call stores a number.
        /// </summary>
        public void SetLong(string key, long value) => Edit(editor => editor.PutLong(key, value));

        #endregion

        /// <summary>
        /// Absent keys read as false, which is the default for every bool flag above.
        /// </summary>
        private bool GetBool(string key) => _sharedPreferences.GetBoolean(key, false);

        private void SetBool(string key, bool value) => Edit(editor => editor.PutBoolean(key, value));

        private DateTime? GetDate(string key)
        {
            var text = GetString(key, null);
            // Missing text (null) or text that does not parse gives null; RoundtripKind keeps the
            // Kind written by the "o" format.
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var date) ? date : null;
        }

        /// <summary>
        /// A null date passes null to SetString, which removes the key.
        /// </summary>
        private void SetDate(string key, DateTime? value)
            => SetString(key, value?.ToString("o", CultureInfo.InvariantCulture));

        /// <summary>
        /// A stored value that cannot be read back (for example after a model change) is logged
        /// and read as the default.
        /// </summary>
        private T GetObject<T>(string key, Func<T> defaultValue)
        {
            var json = GetString(key, null);
            // An absent key skips JSON entirely and returns a fresh default from the factory.
            if (json == null)
            {
                return defaultValue();
            }

            try
            {
                // JSON that parses to null, such as the literal "null", also falls back to the
                // default.
                return JsonConvert.DeserializeObject<T>(json) ?? defaultValue();
            }
            catch (JsonException e)
            {
                // Only JsonException is caught here; the key is logged so the unreadable
                // preference can be found, and the stored text is left in place.
                RenvaRexLogger.Instance.Exception(e, new Dictionary<string, string> { { "preference", key } });
                return defaultValue();
            }
        }

        /// <summary>
        /// A null object removes the key; anything else is stored as its JSON text.
        /// </summary>
        private void SetObject(string key, object value)
            => SetString(key, value == null ? null : JsonConvert.SerializeObject(value));

        private void Edit(Func<ISharedPreferencesEditor, ISharedPreferencesEditor> change)
        {
            // Apply updates the in-memory values at once and writes to disk in the background,
            // with no result reported back to the caller.
            change(_sharedPreferences.Edit()).Apply();
        }
    }
}
