/*
 * Backs the advanced statistics screen of post creation. It exposes the catch, technique, water
 * and weather fields of the post held in the injected creation state as display strings, plus one
 * command per field to edit it. Each display property reads the current post as a Catch and
 * formats the stored value, using the user's unit or time-format preference and falling back to
 * "-" when the value is absent. Each command opens a picker seeded with the current value and
 * writes the result back only when it is non-null, then calls RaiseProStatsPropertyChanged to flag
 * the state as changed and refresh the matching display property. Numeric fields go through
 * SelectEntry with PostMetaData describing storage unit, bounds and step. Enumerated fields go
 * through SelectEnum and are stored as IdDescription objects, and time-of-day fields go through
 * SelectTimeString and are stored as "HH:mm" strings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
    /// <summary>
    /// The post data is not held here. Every value lives on the Catch reached through _postState,
    /// so edits made on this screen land directly in the shared creation state and its bundle
    /// persistence.
    /// </summary>
    public class PostProStatsViewModel : BaseViewModel
    {
        #region Fields
        
        /// <summary>
        /// Declares the only bundle key this view model works with, the string
        /// "IPostCreationState". Restored data arrives in OnSerializedDataRestored together with
        /// its key and is passed on to the post state.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string> { nameof(IPostCreationState) };
        /// <summary>
        /// Unit and time-format preferences read by every getter that formats a measured value. It
        /// is taken once in the constructor, so this field keeps the object that core services
        /// returned at that moment.
        /// </summary>
        private readonly IPreferencesModel _userPreferences;
        private readonly IPostCreationFlowService _postCreationFlowService;
        
        /// <summary>
        /// Injected creation state that holds the post being edited, the HasChangedProStats flag
        /// and the IsEditing flag. It is also what is written to and reloaded from the bundle.
        /// </summary>
        private readonly IPostCreationState _postState;
        /// <summary>
        /// Evaluated again on every access, so it always reads the state's current Post. The as
        /// cast yields null when Post is not a Catch, and every getter and handler dereferences
        /// Model directly, so Post must be a Catch whenever these members are used.
        /// </summary>
        private Catch Model => _postState.Post as Catch;

        #endregion
        
        /// <summary>
        /// Stores the dependencies and builds one async command per editable field. The command
        /// properties are get-only, so the constructor is the only place they can be assigned, and
        /// each must be set before a view binds to it.
        /// </summary>
        public PostProStatsViewModel(ICoreServices coreServices, IPostCreationFlowService postCreationFlowService, IPostCreationState postState, IWeightConverter weightConverter,
             ISizeConverter sizeConverter, ISlowSpeedConverter slowSpeedConverter, IDepthConverter depthConverter, ITemperatureConverter temperatureConverter, IDistanceConverter distanceConverter,
            IAirPressureConverter airPressureConverter, ICommonPickers commonPickers) : base(coreServices)
        {
            // Only the user preferences object is kept from the core services; the base class
            // receives coreServices itself through the base call.
            _userPreferences = coreServices.Preferences.UserPreferences;
            _weightConverter = weightConverter;
            _sizeConverter = sizeConverter;
            _commonPickers = commonPickers;
            _slowSpeedConverter = slowSpeedConverter;
            _depthConverter = depthConverter;
            _sizeConverter = sizeConverter;
            _temperatureConverter = temperatureConverter;
            _distanceConverter = distanceConverter;
            _airPressureConverter = airPressureConverter;
            _postCreationFlowService = postCreationFlowService;
            
            _postState = postState;
            
            // Every command wraps a private handler of the same shape: open a picker, test for
            // null, write to Model, notify. A new editable field needs its getter, command
            // property, handler and a line here.
            ChangeCatchWeightCommand = new FAMvxAsyncCommand(ChangeCatchWeightAsync);
            ChangeCatchLengthCommand = new FAMvxAsyncCommand(ChangeCatchLengthAsync);
            ChangeCatchGirthCommand = new FAMvxAsyncCommand(ChangeCatchGirthAsync);
            ChangeCatchFishStatusCommand = new FAMvxAsyncCommand(ChangeCatchFishStatusAsync);
            
            ChangeTechniqueFightingTimeCommand = new FAMvxAsyncCommand(ChangeTechniqueFightingTimeAsync);
            ChangeTechniqueHookSizeCommand = new FAMvxAsyncCommand(ChangeTechniqueHookSizeAsync);
                
            ChangeTechniqueBaitSpeedCommand = new FAMvxAsyncCommand(ChangeTechniqueBaitSpeedAsync);
            ChangeTechniqueBaitVelocityCommand = new FAMvxAsyncCommand(ChangeTechniqueBaitVelocityAsync);
            
            ChangeTechniqueBaitDirectionCommand = new FAMvxAsyncCommand(ChangeTechniqueBaitDirectionAsync);
            ChangeTechniqueCatchWaterDepthCommand = new FAMvxAsyncCommand(ChangeTechniqueCatchWaterDepthAsync);
            
            ChangeWaterTemperatureCommand = new FAMvxAsyncCommand(ChangeWaterTemperatureAsync);
            
            ChangeWaterSalinityTypeCommand = new FAMvxAsyncCommand(ChangeWaterSalinityTypeAsync);
            ChangeWaterBodyTypeCommand = new FAMvxAsyncCommand(ChangeWaterBodyTypeAsync);
            
            ChangeWaterBottomDepthCommand = new FAMvxAsyncCommand(ChangeWaterBottomDepthAsync);
            ChangeWaterFlowRateCommand = new FAMvxAsyncCommand(ChangeWaterFlowRateAsync);
            ChangeWaterVisibilityCommand = new FAMvxAsyncCommand(ChangeWaterVisibilityAsync);
            
            ChangeWaterTidalStateCommand = new FAMvxAsyncCommand(ChangeWaterTidalStateAsync);
            ChangeWaterMoonPhaseCommand = new FAMvxAsyncCommand(ChangeWaterMoonPhaseAsync);
            ChangeWaterSunsetCommand = new FAMvxAsyncCommand(ChangeWaterSunsetAsync);
            
            ChangeWaterSunriseCommand = new FAMvxAsyncCommand(ChangeWaterSunriseAsync);
            ChangeWaterMoonriseCommand = new FAMvxAsyncCommand(ChangeWaterMoonriseAsync);
            ChangeWaterMoonsetCommand = new FAMvxAsyncCommand(ChangeWaterMoonsetAsync);
            
            ChangeWeatherAirTemperatureCommand = new FAMvxAsyncCommand(ChangeWeatherAirTemperatureAsync);
            ChangeWeatherAirPressureCommand = new FAMvxAsyncCommand(ChangeWeatherAirPressureAsync);
            ChangeWeatherHumidityCommand = new FAMvxAsyncCommand(ChangeWeatherHumidityAsync);
            ChangeWeatherDewPointCommand = new FAMvxAsyncCommand(ChangeWeatherDewPointAsync);
            ChangeWeatherHeatIndexCommand = new FAMvxAsyncCommand(ChangeWeatherHeatIndexAsync);
            ChangeWeatherCloudCoverCommand = new FAMvxAsyncCommand(ChangeWeatherCloudCoverAsync);
            ChangeWeatherVisibilityCommand = new FAMvxAsyncCommand(ChangeWeatherVisibilityAsync);
            ChangeWeatherPrecipitationCommand = new FAMvxAsyncCommand(ChangeWeatherPrecipitationAsync);
            ChangeWeatherWindSpeedCommand = new FAMvxAsyncCommand(ChangeWeatherWindSpeedAsync);
            ChangeWeatherWindDirectionCommand = new FAMvxAsyncCommand(ChangeWeatherWindDirectionAsync);
            ChangeWeatherWindChillCommand = new FAMvxAsyncCommand(ChangeWeatherWindChillAsync);
            ChangeWeatherConditionCommand = new FAMvxAsyncCommand(ChangeWeatherConditionAsync);
            
        }
        
        /// <summary>
        /// Single notification path for every edit on this screen. It sets HasChangedProStats on
        /// the shared state and then raises PropertyChanged for the given display property, so the
        /// flag is already true when bound views react and re-read the getter. Handlers call it
        /// only after a non-null pick, so a null picker result neither touches the model nor sets
        /// the flag.
        /// </summary>
        protected async Task RaiseProStatsPropertyChanged(string propertyName)
        {
            _postState.HasChangedProStats = true;
            await RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Only sets the screen title. No navigation parameter is read here; the data comes from
        /// the injected post state.
        /// </summary>
        public override void Prepare()
        {
            ViewName = Resources.Strings.AdvancedProStats;
        }

        #region Catch

        /// <summary>
        /// Each converter turns a stored value plus a preferred unit id into display text. The size
        /// converter serves both length and girth, the depth converter both catch depth and bottom
        /// depth, and the temperature converter serves water, air, dew point, heat index and wind
        /// chill, so a change to one converter affects every property that shares it.
        /// </summary>
        private readonly IWeightConverter _weightConverter;
        private readonly ISizeConverter _sizeConverter;
        private readonly ICommonPickers _commonPickers;
        private readonly IPreferences _preferences;
        private readonly ISlowSpeedConverter _slowSpeedConverter;
        private readonly IDepthConverter _depthConverter;
        private readonly ITemperatureConverter _temperatureConverter;
        private readonly IDistanceConverter _distanceConverter;
        private readonly IAirPressureConverter _airPressureConverter;

        /// <summary>
        /// Passes the raw stored weight, which the picker metadata marks as grams, with the user's
        /// WeightUnit id to the converter. A null weight shows "-" without calling the converter.
        /// </summary>
        public string CatchWeight {
            get {
                var convertedWeight = Model.Weight;
                if (!convertedWeight.HasValue)
                    return "-";
                
                return _weightConverter.GetString(_userPreferences.WeightUnit.Id, convertedWeight.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Same pattern as CatchWeight but with the size converter and the LengthUnit preference;
        /// the stored value is in centimetres according to the length picker metadata.
        /// </summary>
        public string CatchLength {
            get {
                var convertedWeight = Model.Length;
                if (!convertedWeight.HasValue)
                    return "-";

                return _sizeConverter.GetString(_userPreferences.LengthUnit.Id, convertedWeight.GetValueOrDefault());
            }
      
        }

        /// <summary>
        /// Shares the size converter and LengthUnit with CatchLength, so length and girth always
        /// appear in the same unit.
        /// </summary>
        public string CatchGirth {
            get {
                var convertedWeight = Model.Girth;
                if (!convertedWeight.HasValue)
                    return "-";

                return _sizeConverter.GetString(_userPreferences.LengthUnit.Id, convertedWeight.GetValueOrDefault());
            }

        }
        
        /// <summary>
        /// Enumerated values are stored as IdDescription objects and shown through their ToString.
        /// A null reference on the model falls through to "-".
        /// </summary>
        public string CatchFishStatus => Model.FishStatus?.ToString() ?? "-";

        public IMvxCommand ChangeCatchWeightCommand { get; }
        public IMvxCommand ChangeCatchLengthCommand { get; }
        public IMvxCommand ChangeCatchGirthCommand { get; }
        public IMvxCommand ChangeCatchFishStatusCommand { get; }

        /// <summary>
        /// Opens the numeric picker for the fish weight. The metadata tells the picker the value is
        /// a nullable float stored in grams with a kilogram metric display unit, bounded by
        /// MinValue 0 and MaxValue 1250 with a 0.25 step. Unlike the other numeric fields it sets
        /// no Section or Row.
        /// </summary>
        private async Task ChangeCatchWeightAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.Weight,
                    StorageUnitType = PostMetaData.StorageUnits.Grams,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Kilogram,
                    MinValue = 0,
                    Step = 0.25F,
                    MaxValue = 1250
                };
                // The current weight seeds the picker. The result is written back only when
                // non-null, so a null result keeps Model.Weight unchanged and raises no
                // notification.
                var catchWeight = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.FishWeight, Model.Weight, propertyMetaData);
                if (catchWeight!=null)
                {
                    Model.Weight = catchWeight;
                    await RaiseProStatsPropertyChanged(nameof(CatchWeight));
                }
            });
        }
    
        /// <summary>
        /// Length editor. The value is stored and shown in centimetres, between 0 and 300 in steps
        /// of 1. Section and Row travel in the metadata to the picker and are not read anywhere in
        /// this class.
        /// </summary>
        private async Task ChangeCatchLengthAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.Size,
                    StorageUnitType = PostMetaData.StorageUnits.Centimeter,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Centimeter,
                    MinValue = 0,
                    Step = 1F,
                    MaxValue = 300,
                    Section = 0,
                    Row = 1
                };
                // The localized FishLength string is the picker title, and the current length,
                // which may be null, is its starting value.
                var catchLength = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.FishLength, Model.Length, propertyMetaData);
                if (catchLength!=null)
                {
                    Model.Length = catchLength;
                    await RaiseProStatsPropertyChanged(nameof(CatchLength));
                }
            });
        }
        
        /// <summary>
        /// Girth uses the same centimetre storage and Size entry type as length but a finer 0.25
        /// step and a maximum of 50; it sits in Section 0 next to length (Row 1 there, Row 2 here).
        /// </summary>
        private async Task ChangeCatchGirthAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.Size,
                    StorageUnitType = PostMetaData.StorageUnits.Centimeter,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Centimeter,
                    MinValue = 0,
                    Step = 0.25F,
                    MaxValue = 50,
                    Section = 0,
                    Row = 2
                };
                var catchGirth = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.FishGirth, Model.Girth, propertyMetaData);
                if (catchGirth!=null)
                {
                    Model.Girth = catchGirth;
                    await RaiseProStatsPropertyChanged(nameof(CatchGirth));
                }
            });
        }
        
        /// <summary>
        /// Enum picker for fish status. It receives the current Id, which is null when no status is
        /// set, and the localized caption. A non-null selection is turned into a new
        /// IdDescription&lt;int&gt; built from AsInt and DisplayName.
        /// </summary>
        private async Task ChangeCatchFishStatusAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<FishStatus>(Model.FishStatus?.Id, Resources.Strings.FishStatus);
                if (newVal!=null)
                {
                    // A new object replaces the old one rather than mutating it, so anything still
                    // holding the previous IdDescription keeps the previous status.
                    Model.FishStatus = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(CatchFishStatus));
                }
            });
        }

        #endregion
        
        #region Technique

        /// <summary>
        /// Fighting time is stored as a whole number of seconds. For example, 90 becomes a TimeSpan
        /// of 00:01:30, which is then formatted by ToLongTimeString; null shows "-".
        /// </summary>
        public string TechniqueFightingTime {
            get {
                var convertedValue = Model.FightingTime;
                if (!convertedValue.HasValue)
                    return "-";
                
                // TimeSpan.FromSeconds takes a double, so the stored integer converts implicitly
                // with no loss.
                return TimeSpan.FromSeconds(convertedValue.GetValueOrDefault()).ToLongTimeString();
            }
        }
        
        /// <summary>
        /// Hook size, bait speed and bait direction are enumerated IdDescription values, displayed
        /// through ToString.
        /// </summary>
        public string TechniqueHookSize => Model.HookSize?.ToString() ?? "-";

        public string TechniqueBaitSpeed => Model.BaitSpeed?.ToString() ?? "-";
        
        /// <summary>
        /// Bait velocity is stored in metres per second according to its picker metadata and
        /// formatted with the SpeedUnit preference. WaterFlowRate uses the same converter and unit,
        /// so both speeds switch units together.
        /// </summary>
        public string TechniqueBaitVelocity {
            get {
                var convertedValue = Model.BaitVelocity;
                if (!convertedValue.HasValue)
                    return "-";

                return _slowSpeedConverter.GetString(_userPreferences.SpeedUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Null bait direction shows "-".
        /// </summary>
        public string TechniqueBaitDirection => Model.BaitDirection?.ToString() ?? "-";

        /// <summary>
        /// Catch depth shares the depth converter and DepthUnit with WaterBottomDepth, and both are
        /// stored in metres.
        /// </summary>
        public string TechniqueCatchWaterDepth {
            get {
                var convertedValue = Model.CatchWaterDepth;
                if (!convertedValue.HasValue)
                    return "-";

                return  _depthConverter.GetString(_userPreferences.DepthUnit.Id, convertedValue.GetValueOrDefault());
            }
        }

        public IMvxCommand ChangeTechniqueFightingTimeCommand { get; }
        public IMvxCommand ChangeTechniqueHookSizeCommand { get; }
        public IMvxCommand ChangeTechniqueBaitSpeedCommand { get; }
        public IMvxCommand ChangeTechniqueBaitVelocityCommand { get; }
        public IMvxCommand ChangeTechniqueBaitDirectionCommand { get; }
        public IMvxCommand ChangeTechniqueCatchWaterDepthCommand { get; }
        
        /// <summary>
        /// Fighting-time editor. The metadata describes a nullable Int32 in seconds for a
        /// DurationPicker entry, from 0 to 360 in steps of 1. The Caption is set here as well,
        /// while SelectEntry also receives the localized FightingTime string as its title.
        /// </summary>
        private async Task ChangeTechniqueFightingTimeAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {
                    Caption = "Catch_FightTime",
                    PropertyType = PostMetaData.ModelPropertyTypes.Int32Nullable,
                    EntryType = PostMetaData.EntryTypes.DurationPicker,
                    StorageUnitType = PostMetaData.StorageUnits.Seconds,
                    MinValue = 0,
                    MaxValue = 360,
                    Step = 1,
                    Section = 1,
                    Row = 0
                };

                // The picker returns a nullable int matching the Int32Nullable property type, and
                // it is assigned to Model.FightingTime unchanged.
                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.FightingTime, Model.FightingTime, propertyMetaData);
                if (newVal != null) {
                    Model.FightingTime = newVal;
                    await RaiseProStatsPropertyChanged(nameof(TechniqueFightingTime));
                }
            });
        }
    
        /// <summary>
        /// Enum editor for hook size. It follows the same pick, null check, replace and notify
        /// sequence as fish status, with HookSize as the enum type.
        /// </summary>
        private async Task ChangeTechniqueHookSizeAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<HookSize>(Model.HookSize?.Id, Resources.Strings.HookSize);
                if (newVal!=null) {

                    // Stored as IdDescription<int>; the Id later seeds the next SelectEnum call
                    // through Model.HookSize?.Id.
                    Model.HookSize = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(TechniqueHookSize));
                }
            });
        }
    
        /// <summary>
        /// Enum editor for bait speed, distinct from the numeric bait velocity below. It uses the
        /// Bait_Speed enum and stores the result as IdDescription&lt;int&gt;.
        /// </summary>
        private async Task ChangeTechniqueBaitSpeedAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<Bait_Speed>(Model.BaitSpeed?.Id, Resources.Strings.BaitSpeed);
                if (newVal != null) {

                    Model.BaitSpeed = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(TechniqueBaitSpeed));
                }
            });
        }
        
        /// <summary>
        /// Numeric bait velocity editor with a SlowSpeed entry type, stored in metres per second
        /// between 0 and 10 in 0.25 steps. Flow rate uses identical bounds and storage.
        /// </summary>
        private async Task ChangeTechniqueBaitVelocityAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData
                {
                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.SlowSpeed,
                    StorageUnitType = PostMetaData.StorageUnits.MetersPerSecond,
                    Step = 0.25F,
                    MinValue = 0,
                    MaxValue = 10,
                    Section = 1,
                    Row = 7
                };

                // The current velocity, possibly null, seeds the picker; a null result leaves the
                // model unchanged.
                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.BaitVelocity, Model.BaitVelocity, propertyMetaData);
                if (newVal!=null)
                {
                    Model.BaitVelocity = newVal;
                    await RaiseProStatsPropertyChanged(nameof(TechniqueBaitVelocity));
                }
            });
        }

        /// <summary>
        /// Enum editor for bait direction, stored as IdDescription&lt;int&gt; like the other
        /// enumerated technique fields.
        /// </summary>
        private async Task ChangeTechniqueBaitDirectionAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<Bait_Direction>(Model.BaitDirection?.Id, Resources.Strings.BaitDirection);
                if (newVal!=null)
                {
                    Model.BaitDirection = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(TechniqueBaitDirection));
                }
            });
        }
    
        /// <summary>
        /// Catch depth editor, stored in metres from 0 to 200 in whole steps with a Depth entry
        /// type. It matches the bottom-depth editor except for the caption, the target property and
        /// the Section and Row values.
        /// </summary>
        private async Task ChangeTechniqueCatchWaterDepthAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData
                {
                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    StorageUnitType = PostMetaData.StorageUnits.Meters,
                    MinValue = 0,
                    Step = 1F,
                    MaxValue = 200,
                    EntryType = PostMetaData.EntryTypes.Depth,
                    Section = 1,
                    Row = 9
                };

                // The result is written to CatchWeight's sibling field CatchWaterDepth, and
                // TechniqueCatchWaterDepth is refreshed so the depth converter re-renders it.
                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.CatchWaterDepth, Model.CatchWaterDepth, propertyMetaData);
                if (newVal!=null)
                {
                    Model.CatchWaterDepth = newVal;
                    await RaiseProStatsPropertyChanged(nameof(TechniqueCatchWaterDepth));
                }
            });
        }

        #endregion
        
        #region Water

        /// <summary>
        /// Water temperature uses the shared temperature converter with the TemperatureUnit
        /// preference; a null value shows "-".
        /// </summary>
        public string WaterTemperature {
            get {
                var convertedValue = Model.WaterTemperature;
                if (!convertedValue.HasValue)
                    return "-";
                
                return _temperatureConverter.GetString(_userPreferences.TemperatureUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Salinity and water body type are enumerated IdDescription values, displayed through
        /// ToString.
        /// </summary>
        public string WaterSalinityType =>  Model.SalinityType?.ToString() ?? "-";

        public string WaterBodyType => Model.WaterBodyType?.ToString() ?? "-";

        /// <summary>
        /// Bottom depth is formatted exactly like TechniqueCatchWaterDepth: same converter, same
        /// DepthUnit preference.
        /// </summary>
        public string WaterBottomDepth {
            get {
                var convertedValue = Model.BottomDepth;
                if (!convertedValue.HasValue)
                    return "-";

                return  _depthConverter.GetString(_userPreferences.DepthUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Flow rate shares the slow-speed converter and SpeedUnit with bait velocity.
        /// </summary>
        public string WaterFlowRate {
            get {
                var convertedValue = Model.WaterFlowRate;
                if (!convertedValue.HasValue)
                    return "-";

                return _slowSpeedConverter.GetString(_userPreferences.SpeedUnit.Id, convertedValue.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Water visibility here is an enumerated value, unlike the numeric WeatherVisibility
        /// further down, which goes through the distance converter.
        /// </summary>
        public string WaterVisibility => Model.WaterVisibility?.ToString() ?? "-";

        public string WaterTidalState => Model.TidalState?.ToString() ?? "-";

        /// <summary>
        /// Moon phase holds an IdDescription&lt;float&gt;, so its Id is a float rather than an int.
        /// </summary>
        public string WaterMoonPhase => Model.MoonPhase?.ToString() ?? "-";
    
        /// <summary>
        /// Time-of-day fields are stored as strings. The getter parses the string to a TimeSpan and
        /// renders it with the user's TimeFormat id. A null string, or a parse that yields null,
        /// shows "-"; for example, a stored "18:45" becomes 18 h 45 min and is then shown in the
        /// preferred clock format.
        /// </summary>
        public string WaterSunset =>
            Model.Sunset?.TimeSpanFromString()?.ToTimeString(_userPreferences.TimeFormat.Id) ?? "-";
        
        /// <summary>
        /// Same parse-and-format chain as WaterSunset, applied to the sunrise string.
        /// </summary>
        public string WaterSunrise =>
            Model.Sunrise?.TimeSpanFromString()?.ToTimeString(_userPreferences.TimeFormat.Id) ?? "-";
        
        /// <summary>
        /// Same chain for moonrise.
        /// </summary>
        public string WaterMoonrise =>
            Model.Moonrise?.TimeSpanFromString()?.ToTimeString(_userPreferences.TimeFormat.Id) ?? "-";

        /// <summary>
        /// Same chain for moonset.
        /// </summary>
        public string WaterMoonset =>
            Model.Moonset?.TimeSpanFromString()?.ToTimeString(_userPreferences.TimeFormat.Id) ?? "-";
        

        public IMvxCommand ChangeWaterTemperatureCommand { get; }
        public IMvxCommand ChangeWaterSalinityTypeCommand { get; }
        public IMvxCommand ChangeWaterBodyTypeCommand { get; }
        public IMvxCommand ChangeWaterBottomDepthCommand { get; }
        public IMvxCommand ChangeWaterFlowRateCommand { get; }
        public IMvxCommand ChangeWaterVisibilityCommand { get; }
        public IMvxCommand ChangeWaterTidalStateCommand { get; }
        public IMvxCommand ChangeWaterMoonPhaseCommand { get; }
        public IMvxCommand ChangeWaterSunsetCommand { get; }
        public IMvxCommand ChangeWaterSunriseCommand { get; }
        public IMvxCommand ChangeWaterMoonriseCommand { get; }
        public IMvxCommand ChangeWaterMoonsetCommand { get; }
        
        /// <summary>
        /// Water temperature editor, stored in Celsius with Default 22 and bounds -5 to 40 in whole
        /// steps. Default is set here and for air temperature, but not for dew point, heat index or
        /// wind chill.
        /// </summary>
        private async Task ChangeWaterTemperatureAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    StorageUnitType = PostMetaData.StorageUnits.Celcuis,
                    Default = 22F,
                    MinValue = -5,
                    Step = 1,
                    MaxValue = 40,
                    EntryType = PostMetaData.EntryTypes.TemperaturePicker,
                    Section = 2,
                    Row = 0
                };
                
                // The current temperature seeds the picker and the default applies according to
                // the picker's own handling of the metadata.
                var temperature = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.WaterTemperature, Model.WaterTemperature, propertyMetaData);
                if (temperature != null) {

                    Model.WaterTemperature = temperature;
                    await RaiseProStatsPropertyChanged(nameof(WaterTemperature));
                }
            });
        }
      
        /// <summary>
        /// Salinity uses the SalinityType enum but the WaterType caption string. The result is
        /// stored as IdDescription&lt;int&gt; and shown through WaterSalinityType.
        /// </summary>
        private async Task ChangeWaterSalinityTypeAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<SalinityType>(Model.SalinityType?.Id, Resources.Strings.WaterType);
                if (newVal != null)
                {
                    Model.SalinityType = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(WaterSalinityType));
                }
            });
        }
        
        /// <summary>
        /// Enum editor for the water body type, following the usual pick, null check, replace and
        /// notify sequence.
        /// </summary>
        private async Task ChangeWaterBodyTypeAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<WaterBodyType>(Model.WaterBodyType?.Id, Resources.Strings.WaterBodyType);
                if (newVal!=null) {

                    Model.WaterBodyType = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(WaterBodyType));
                }
            });
        }
        
        /// <summary>
        /// Bottom depth editor, identical in storage (metres), bounds (0 to 200) and step (1) to
        /// the catch depth editor, but placed at Section 2, Row 3.
        /// </summary>
        private async Task ChangeWaterBottomDepthAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData
                {
                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    StorageUnitType = PostMetaData.StorageUnits.Meters,
                    MinValue = 0,
                    Step = 1F,
                    MaxValue = 200,
                    EntryType = PostMetaData.EntryTypes.Depth,
                    Section = 2,
                    Row = 3
                };
                
                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.BottomDepth, Model.BottomDepth, propertyMetaData);
                if (newVal != null)
                {
                    Model.BottomDepth = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WaterBottomDepth));
                }
            });
        }
        
        /// <summary>
        /// Flow rate editor with a WaterCurrent entry type, stored in metres per second from 0 to
        /// 10 in 0.25 steps, the same numbers as bait velocity.
        /// </summary>
        private async Task ChangeWaterFlowRateAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData
                {
                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.WaterCurrent,
                    StorageUnitType = PostMetaData.StorageUnits.MetersPerSecond,
                    Step = 0.25F,
                    MinValue = 0,
                    MaxValue = 10,
                    Section = 2,
                    Row = 5
                };

                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.WaterFlow, Model.WaterFlowRate, propertyMetaData);
                if (newVal!=null)
                {
                    Model.WaterFlowRate = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WaterFlowRate));
                }
            });
        }
    
        /// <summary>
        /// Enum editor for water visibility, stored as IdDescription&lt;int&gt; and displayed
        /// through ToString.
        /// </summary>
        private async Task ChangeWaterVisibilityAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<WaterVisibility>(Model.WaterVisibility?.Id, Resources.Strings.WaterVisibility);
                if (newVal != null) {
                
                    Model.WaterVisibility = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(WaterVisibility));
                }
            });
        }
        
        /// <summary>
        /// Enum editor for tidal state, following the same replace-and-notify pattern.
        /// </summary>
        private async Task ChangeWaterTidalStateAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<TidalState>(Model.TidalState?.Id, Resources.Strings.TidalState);
                if (newVal!=null)
                {
                    Model.TidalState = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(WaterTidalState));
                }
            });
        }
        
        /// <summary>
        /// Moon phase editor. It is one of two enum fields, together with precipitation, that store
        /// the selection as IdDescription&lt;float&gt; built from AsFloat instead of AsInt.
        /// </summary>
        private async Task ChangeWaterMoonPhaseAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<MoonPhase>(Model.MoonPhase?.Id, Resources.Strings.MoonPhase);
                if (newVal!=null) {

                    Model.MoonPhase = new IdDescription<float>
                    {
                        Id = newVal.AsFloat,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(WaterMoonPhase));
                }
            });
        }

        /// <summary>
        /// Shared by the four time-of-day handlers. A null or empty stored string skips parsing, so
        /// the picker opens with no initial time. Only metaData.Caption is read, resolved through
        /// Strings to give the picker title; PickerType, StorageUnitType, Section and Row have no
        /// effect here. Returns null when the picker gives no value, which the callers treat as
        /// "leave unchanged".
        /// </summary>
        private async Task<string> SelectTimeString(string existingTime, PostMetaData metaData)
        {
            TimeSpan? existingTimeSpan = null;
            if (!string.IsNullOrEmpty(existingTime))
            {
                // Parses an existing "HH:mm" string back into a TimeSpan so the picker can start
                // at the stored time.
                existingTimeSpan = SubViewItem.TimeSpanFromString(existingTime);
            }
            
            var newVal = await _commonPickers.SelectTimeAsync(Strings.ResolveString(metaData.Caption), existingTimeSpan);
            if (newVal.HasValue)
            {
                // Builds a zero-padded 24-hour string from the Hours and Minutes components only;
                // for example, 7 h 5 min gives "07:05". Days and seconds are dropped, so 1 day 2 h
                // 30 min 40 s gives "02:30", because TimeSpan.Hours ranges from 0 to 23.
                return $"{newVal.Value.Hours:00}:{newVal.Value.Minutes:00}";
            }
            return null;
        }

        /// <summary>
        /// Sunset editor. The metadata mainly carries the caption key "Catch_Sunset" for
        /// SelectTimeString; its other settings are not read on this path.
        /// </summary>
        private async Task ChangeWaterSunsetAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {
                    Caption = "Catch_Sunset",
                    PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
                    PickerType = PostMetaData.PickerTypes.Time_Picker,
                    StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
                    Section = 2,
                    Row = 8
                };
                // The stored value is always "HH:mm" from SelectTimeString, whatever the user's
                // TimeFormat. The preference is applied only when the WaterSunset getter displays
                // it.
                var newVal = await SelectTimeString(Model.Sunset, propertyMetaData);
                if (newVal != null)
                {
                    Model.Sunset = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WaterSunset));
                }
            });
        }
        
        /// <summary>
        /// Sunrise editor, identical to sunset apart from the caption key, the target property and
        /// Row 9.
        /// </summary>
        private async Task ChangeWaterSunriseAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {
                    Caption = "Catch_Sunrise",
                    PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
                    PickerType = PostMetaData.PickerTypes.Time_Picker,
                    StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
                    Section = 2,
                    Row = 9
                };
                var newVal = await SelectTimeString(Model.Sunrise, propertyMetaData);
                if (newVal != null)
                {
                    Model.Sunrise = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WaterSunrise));
                }
            });
        }

        /// <summary>
        /// Moonrise editor, same flow through SelectTimeString with the "Catch_Moonrise" caption
        /// and Row 10.
        /// </summary>
        private async Task ChangeWaterMoonriseAsync()
        {
            await ExecuteProtected(async () =>
            {
              
                var propertyMetaData = new PostMetaData {
                    Caption = "Catch_Moonrise",
                    PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
                    PickerType = PostMetaData.PickerTypes.Time_Picker,
                    StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
                    Section = 2,
                    Row = 10
                };
                var newVal = await SelectTimeString(Model.Moonrise, propertyMetaData);
                if (newVal != null)
                {
                    Model.Moonrise = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WaterMoonrise));
                }
            });
        }
        
        /// <summary>
        /// Moonset editor, same flow with the "Catch_Moonset" caption and Row 11.
        /// </summary>
        private async Task ChangeWaterMoonsetAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {
                    Caption = "Catch_Moonset",
                    PropertyType = PostMetaData.ModelPropertyTypes.StringHHMM,
                    PickerType = PostMetaData.PickerTypes.Time_Picker,
                    StorageUnitType = PostMetaData.StorageUnits.HoursMinutes,
                    Section = 2,
                    Row = 11
                };
                var newVal = await SelectTimeString(Model.Moonset, propertyMetaData);
                if (newVal != null)
                {
                    Model.Moonset = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WaterMoonset));
                }
            });
        }
        
        #endregion
        
        #region Weather

        /// <summary>
        /// Air temperature uses the shared temperature converter and TemperatureUnit, the same as
        /// water temperature, dew point, heat index and wind chill.
        /// </summary>
        public string WeatherAirTemperature {
            get {
                var convertedValue = Model.AirTemperature;
                if (!convertedValue.HasValue)
                    return "-";
                
                return _temperatureConverter.GetString(_userPreferences.TemperatureUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Air pressure is the only value formatted by the air pressure converter, and it uses the
        /// AirPressureUnit preference.
        /// </summary>
        public string WeatherAirPressure {
            get {
                var convertedValue = Model.AirPressure;
                if (!convertedValue.HasValue)
                    return "-";
                
                return _airPressureConverter.GetString(_userPreferences.AirPressureUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Humidity bypasses any converter and unit preference: the stored number is interpolated
        /// with a "%" suffix, so 65 gives "65%". Fractional values follow the current culture's
        /// decimal separator, for example "65.5%" or "65,5%".
        /// </summary>
        public string WeatherHumidity {
            get {
                var convertedValue = Model.Humidity;
                if (!convertedValue.HasValue)
                    return "-";

                return $"{convertedValue.GetValueOrDefault()}%";
            }
        }

        /// <summary>
        /// Dew point is displayed in the same temperature unit as air temperature.
        /// </summary>
        public string WeatherDewPoint {
            get {
                var convertedValue = Model.DewPoint;
                if (!convertedValue.HasValue)
                    return "-";
                
                return _temperatureConverter.GetString(_userPreferences.TemperatureUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Heat index uses the same temperature formatting as dew point.
        /// </summary>
        public string WeatherHeatIndex {
            get {
                var convertedValue = Model.HeatIndex;
                if (!convertedValue.HasValue)
                    return "-";
                
                return _temperatureConverter.GetString(_userPreferences.TemperatureUnit.Id, convertedValue.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Cloud cover is an enumerated IdDescription value, displayed through ToString.
        /// </summary>
        public string WeatherCloudCover => Model.CloudCover?.ToString() ?? "-";

        /// <summary>
        /// Weather visibility is stored in metres according to its picker metadata and formatted
        /// with the DistanceUnit preference. It is the only converter call here that passes a third
        /// argument, 1.
        /// </summary>
        public string WeatherVisibility {
            get {
                var convertedValue = Model.Visibility;
                if (!convertedValue.HasValue)
                    return "-";
                
                return _distanceConverter.GetString(_userPreferences.DistanceUnit.Id, convertedValue.GetValueOrDefault(), 1);
            }
        }

        /// <summary>
        /// Precipitation, wind speed and wind direction are enumerated values; precipitation holds
        /// an IdDescription&lt;float&gt;.
        /// </summary>
        public string WeatherPrecipitation => Model.Precipitation?.ToString() ?? "-";
    
        public string WeatherWindSpeed => Model.WindSpeed?.ToString() ?? "-";

        public string WeatherWindDirection => Model.WindDirection?.ToString() ?? "-";

        /// <summary>
        /// Wind chill shares the temperature converter and unit with the other temperature
        /// readings.
        /// </summary>
        public string WeatherWindChill {
            get {
                var convertedValue = Model.WindChill;
                if (!convertedValue.HasValue)
                    return "-";
                
                return  _temperatureConverter.GetString(_userPreferences.TemperatureUnit.Id, convertedValue.GetValueOrDefault());
            }
        }
        
        /// <summary>
        /// Weather condition is an enumerated IdDescription value; a null reference shows "-".
        /// </summary>
        public string WeatherCondition => Model.WeatherCondition?.ToString() ?? "-";
        
        public IMvxCommand ChangeWeatherAirTemperatureCommand { get; }
        public IMvxCommand ChangeWeatherAirPressureCommand { get; }
        public IMvxCommand ChangeWeatherHumidityCommand { get; }
        public IMvxCommand ChangeWeatherDewPointCommand { get; }
        public IMvxCommand ChangeWeatherHeatIndexCommand { get; }
        public IMvxCommand ChangeWeatherCloudCoverCommand { get; }
        public IMvxCommand ChangeWeatherVisibilityCommand { get; }
        public IMvxCommand ChangeWeatherPrecipitationCommand { get; }
        public IMvxCommand ChangeWeatherWindSpeedCommand { get; }
        public IMvxCommand ChangeWeatherWindDirectionCommand { get; }
        public IMvxCommand ChangeWeatherWindChillCommand { get; }
        public IMvxCommand ChangeWeatherConditionCommand { get; }
        
        
        /// <summary>
        /// Air temperature editor, stored and shown in Celsius for metric users. It has Default 22
        /// and bounds -40 to 60 in whole steps, which are wider than the -5 to 40 range used for
        /// water.
        /// </summary>
        private async Task ChangeWeatherAirTemperatureAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData
                {
                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.TemperaturePicker,
                    Default = 22,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
                    StorageUnitType = PostMetaData.StorageUnits.Celcuis,
                    MinValue = -40,
                    Step = 1,
                    MaxValue = 60,
                    Section = 3,
                    Row = 0
                };
                // The current air temperature seeds the picker; the result, if non-null, replaces
                // it and refreshes WeatherAirTemperature.
                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.AirTemperature, Model.AirTemperature, propertyMetaData);
                if (newVal != null) {

                    Model.AirTemperature = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherAirTemperature));
                }
            });
        }
        
        /// <summary>
        /// Air pressure editor in millibar, from 900 to 1100 in 0.5 steps, stored and shown in the
        /// same unit for metric users.
        /// </summary>
        private async Task ChangeWeatherAirPressureAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData
                {
                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.AirPressure,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Millibar,
                    StorageUnitType = PostMetaData.StorageUnits.Millibar,
                    MinValue = 900,
                    Step = 0.5F,
                    MaxValue = 1100,
                    Section = 3,
                    Row = 1
                };
                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.AirPressure, Model.AirPressure, propertyMetaData);
                if (newVal != null) {

                    Model.AirPressure = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherAirPressure));
                }
            });
        }
        
        /// <summary>
        /// Humidity editor in percent, 0 to 100 in whole steps. Its metadata declares the Float
        /// property type, while most other numeric fields here declare FloatNullable.
        /// </summary>
        private async Task ChangeWeatherHumidityAsync()
        {
            await ExecuteProtected(async () =>
            {
                
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.Float,
                    EntryType = PostMetaData.EntryTypes.Humidity,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Percent,
                    StorageUnitType = PostMetaData.StorageUnits.Percent,
                    MinValue = 0,
                    Step = 1,
                    MaxValue = 100,
                    Section = 3,
                    Row = 2
                };

                // A non-null result is stored as is, and WeatherHumidity then renders it with the
                // "%" suffix.
                var newVal = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.Humidity, Model.Humidity, propertyMetaData);
                if (newVal != null) {

                    Model.Humidity = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherHumidity));
                }
            });
        }
     
        /// <summary>
        /// Dew point editor in Celsius with bounds 0 to 40 in whole steps.
        /// </summary>
        private async Task ChangeWeatherDewPointAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.TemperaturePicker,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
                    StorageUnitType = PostMetaData.StorageUnits.Celcuis,
                    MinValue = 0,
                    Step = 1,
                    MaxValue = 40,
                    Section = 3,
                    Row = 3
                };

                var newVal = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.DewPoint, Model.DewPoint, propertyMetaData);
                if (newVal != null) {

                    Model.DewPoint = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherDewPoint));
                }
            });
        }
        
        /// <summary>
        /// Heat index editor in Celsius with bounds 0 to 60 in whole steps.
        /// </summary>
        private async Task ChangeWeatherHeatIndexAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.TemperaturePicker,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
                    StorageUnitType = PostMetaData.StorageUnits.Celcuis,
                    MinValue = 0,
                    Step = 1,
                    MaxValue = 60,
                    Section = 3,
                    Row = 4
                };

                var newVal = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.HeatIndex, Model.HeatIndex, propertyMetaData);
                if (newVal != null) {

                    Model.HeatIndex = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherHeatIndex));
                }
            });
        }
        
        /// <summary>
        /// Enum editor for cloud cover, stored as IdDescription&lt;int&gt;.
        /// </summary>
        private async Task ChangeWeatherCloudCoverAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<CloudCover>(Model.CloudCover?.Id, Resources.Strings.CloudCover);
                if (newVal!=null) 
                {

                    Model.CloudCover = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };

                    await RaiseProStatsPropertyChanged(nameof(WeatherCloudCover));
                }
            });
        }
        
        /// <summary>
        /// Visibility editor. It is stored in metres with a kilometre metric display unit and
        /// bounds 0 to 10 in whole steps. The bounds are not converted here, so their unit depends
        /// on how the picker interprets the metadata.
        /// </summary>
        private async Task ChangeWeatherVisibilityAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.Distance,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Kilometer,
                    StorageUnitType = PostMetaData.StorageUnits.Meters,
                    MinValue = 0,
                    Step = 1,
                    MaxValue = 10,
                    Section = 3,
                    Row = 6,
                };

                // The current visibility seeds the picker, and a non-null result refreshes
                // WeatherVisibility through the distance converter.
                var newVal = await _commonPickers.SelectEntry(_userPreferences,Resources.Strings.Visibility, Model.Visibility, propertyMetaData);
                if (newVal!=null) 
                {

                    Model.Visibility = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherVisibility));
                }
            });
        }
        
        /// <summary>
        /// Precipitation editor. Like moon phase, it stores an IdDescription&lt;float&gt; built
        /// from AsFloat.
        /// </summary>
        private async Task ChangeWeatherPrecipitationAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<Precipitation>(Model.Precipitation?.Id, Resources.Strings.Precipitation);
                if (newVal!=null) {
                
                    Model.Precipitation = new IdDescription<float>
                    {
                        Id = newVal.AsFloat,
                        Description = newVal.DisplayName
                    };
                    await RaiseProStatsPropertyChanged(nameof(WeatherPrecipitation));
                }
            });
        }

        /// <summary>
        /// Enum editor for wind speed. This is an enumerated category, not a number, so no
        /// converter or unit preference is involved.
        /// </summary>
        private async Task ChangeWeatherWindSpeedAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<WindSpeed>(Model.WindSpeed?.Id, Resources.Strings.WindSpeed);
                if (newVal!=null)
                {
                    Model.WindSpeed = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };

                    await RaiseProStatsPropertyChanged(nameof(WeatherWindSpeed));
                }
            });
        }
        
        /// <summary>
        /// Enum editor for wind direction using the WindDir enum, stored as
        /// IdDescription&lt;int&gt;.
        /// </summary>
        private async Task ChangeWeatherWindDirectionAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<WindDir>(Model.WindDirection?.Id, Resources.Strings.WindDirection);
                if (newVal!=null)
                {

                    Model.WindDirection = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };

                    await RaiseProStatsPropertyChanged(nameof(WeatherWindDirection));
                }
            });
        }
        
        /// <summary>
        /// Wind chill editor in Celsius, bounded from -50 to 60 in whole steps, the lowest minimum
        /// of any temperature picker here.
        /// </summary>
        private async Task ChangeWeatherWindChillAsync()
        {
            await ExecuteProtected(async () =>
            {
                var propertyMetaData = new PostMetaData {

                    PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
                    EntryType = PostMetaData.EntryTypes.TemperaturePicker,
                    MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Celcuis,
                    StorageUnitType = PostMetaData.StorageUnits.Celcuis,
                    MinValue = -50,
                    Step = 1,
                    MaxValue = 60,
                    Section = 3,
                    Row = 10
                };

                var newVal = await _commonPickers.SelectEntry(_userPreferences, Resources.Strings.WindChill, Model.WindChill, propertyMetaData);
                if (newVal!=null)
                {

                    Model.WindChill = newVal;
                    await RaiseProStatsPropertyChanged(nameof(WeatherWindChill));
                }
            });
        }
        
        /// <summary>
        /// Enum editor for the weather condition; a non-null selection replaces
        /// Model.WeatherCondition and refreshes WeatherCondition.
        /// </summary>
        private async Task ChangeWeatherConditionAsync()
        {
            await ExecuteProtected(async () =>
            {
                var newVal = await _commonPickers.SelectEnum<WeatherCondition>(Model.WeatherCondition?.Id, Resources.Strings.WeatherCondition);
                if (newVal!=null)
                {

                    Model.WeatherCondition = new IdDescription<int>
                    {
                        Id = newVal.AsInt,
                        Description = newVal.DisplayName
                    };

                    await RaiseProStatsPropertyChanged(nameof(WeatherCondition));
                }
            });
        }

        #endregion

        #region Saving State
        /// <summary>
        /// Null-safe on the state, so it reads false if _postState were missing; the value comes
        /// straight from the shared state.
        /// </summary>
        public bool IsEditing => _postState?.IsEditing ?? false;

        /// <summary>
        /// The base class saves its own data first, then the post state writes its data into the
        /// same bundle. This is how the post being edited survives the view model being recreated.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            _postState.SaveToBundle(bundle);
        }
        
        /// <summary>
        /// The base class handles the restored entry first, and then the post state receives the
        /// key and serialized text and decides itself whether to reload, so entries with unrelated
        /// keys can pass through.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter) {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);
            _postState.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);
        }
        
        #endregion
    }
}
