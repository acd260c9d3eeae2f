/*
 * Backs a details screen for one weather map layer. Prepare stores the parameters and fills every
 * display property once, using per-type switch tables, the layer's scale data and the user's unit
 * preferences. The main action either closes with the layer type as the result or first runs the
 * membership upgrade flow. Tapping a related layer opens a nested screen of the same class, and
 * any layer added there is passed back up. Only the parameters go into the state bundle; on
 * restore they are deserialized and Prepare runs again, and a still pending close result is
 * cancelled when the view finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Primitives;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;
using static RenvaRex.Core.ViewModels.Maps.Data.WeatherScales;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Scale = RenvaRex.Core.ViewModels.Maps.Data.WeatherScales.Scale;

namespace RenvaRex.Core.ViewModels.Maps;

/// <summary>
/// Implements the MvvmCross view model contract that takes Parameters and returns a Result, so a
/// caller that navigates here can await the Result that Close supplies. The per-type text methods
/// are protected virtual and read the protected _parameter, so a subclass can replace any single
/// section while Prepare keeps the same fill order. ShowAction is virtual too, so a subclass can
/// change when the action is offered without touching the membership checks in Action.
/// </summary>
public class WeatherLayerDetailsViewModel : BaseViewModel,
    IMvxViewModel<
        WeatherLayerDetailsViewModel.Parameters,
        WeatherLayerDetailsViewModel.Result>
{
    /// <summary>
    /// Consulted in three ways: ActionText asks about the VIP membership type on every read, Action
    /// asks about the WeatherLayers feature when tapped, and BuildRelatedLayer combines the feature
    /// check with an advertisable check during Prepare. The badge flag is worked out only while
    /// rows are built, so rows keep the membership state from the last Prepare, while the button
    /// label follows the service each time it is read.
    /// </summary>
    private readonly IMembershipLevelService _membershipLevelService;
    /// <summary>
    /// The converters are used only by ConvertLabel, which picks one by the scale's unit type and
    /// hands it the unit id from the user's preferences together with the raw scale point; this one
    /// handles the Celsius unit type with the temperature unit id.
    /// </summary>
    private readonly ITemperatureConverter _temperatureConverter;
    /// <summary>
    /// Handles the MetersPerSecond unit type and receives the ordinary speed unit id from
    /// preferences.
    /// </summary>
    private readonly ISlowSpeedConverter _slowSpeedConverter;
    private readonly ISpeedConverter _speedConverter;
    /// <summary>
    /// Handles the Meters unit type; it is the only converter called with a third argument, the
    /// constant 1, next to the length unit id and the value.
    /// </summary>
    private readonly ILengthConverter _lengthConverter;
    /// <summary>
    /// Evaluates to the class name followed by "BundleKey". The constant is listed in BundleKeys,
    /// written in SaveStateToBundle and compared in OnSerializedDataRestored. Renaming the class
    /// changes the key, so state saved under the old name would no longer match on restore.
    /// </summary>
    private const string BundleKey = nameof(WeatherLayerDetailsViewModel) + "BundleKey";
    /// <summary>
    /// Null until Prepare or a restore assigns it. Every Get method dereferences it directly, so
    /// calling one before then throws a NullReferenceException; ShowAction alone uses
    /// null-conditional access and reports false instead. It is reassigned on each Prepare, so a
    /// second Prepare replaces the whole screen content.
    /// </summary>
    protected Parameters _parameter;

    /// <summary>
    /// Both the placeholder and the remote URI come from the layer type's image name in Prepare; a
    /// custom WeatherLayerName or description does not change the image.
    /// </summary>
    public Media Image { get; private set; }

    /// <summary>
    /// These display properties have private setters and are assigned only inside Prepare, which
    /// also runs on restore. They therefore always reflect the last Parameters that were prepared,
    /// and nothing else in the class changes them afterwards.
    /// </summary>
    public string LayerDetails { get; private set; }
    /// <summary>
    /// Text such as "-1 to +15 days" or "+15 days"; GetRangeValue shows how the two ends are
    /// truncated, clamped and dropped.
    /// </summary>
    public string Range { get; private set; }
    /// <summary>
    /// Always one of "+5 min", "+15 min", "+1 hr" or "+6 hr", because GetUpdatesValue assigns a
    /// literal on every path, including its default.
    /// </summary>
    public string Updates { get; private set; }
    /// <summary>
    /// Always "Global", whatever the layer type.
    /// </summary>
    public string Coverage { get; private set; }
    /// <summary>
    /// The literal "Yes" or "No", from the same IsAnimated check that adds the Animated tag to
    /// related-layer rows.
    /// </summary>
    public string Animation { get; private set; }
    /// <summary>
    /// Comes from a switch with no default arm, so it is only ever set for the types that switch
    /// lists.
    /// </summary>
    public string HowToReadLayer { get; private set; }
    /// <summary>
    /// Null when the layer's scale has no steps or no ranges. Otherwise it carries every colour
    /// step but at most five labels.
    /// </summary>
    public WeatherScale ScaleLegends { get; private set; }
    /// <summary>
    /// Four tips for each listed type, since every entry in GetTips holds exactly four; an unlisted
    /// type throws in GetTips before this is assigned.
    /// </summary>
    public Tip[] Tips { get; private set; }
    /// <summary>
    /// Null for types without a warning, so a binding must allow for missing text.
    /// </summary>
    public string SafeWarning { get; private set; }
    /// <summary>
    /// Computed separately from SafeWarning. It is true only for four types, and false both for
    /// types with a normal-style warning, such as Radar, and for types with no warning at all.
    /// </summary>
    public bool SafeWarningIsDanger { get; private set; }
    /// <summary>
    /// Intro text shown with RelatedLayersTypes; both come from switches over the same layer type,
    /// so they change together.
    /// </summary>
    public string RelatedLayersDescription { get; private set; }
    /// <summary>
    /// Holds WeatherLayerItemViewModel rows in the order GetRelatedLayerTypes returns them: two
    /// rows for AirPressure and three for every other listed type. RelatedLayerClickCommand expects
    /// these same items back as its parameter.
    /// </summary>
    public IReadOnlyList<IListItem> RelatedLayersTypes { get; private set; }

    /// <summary>
    /// The label only reflects membership; Action decides what actually happens on tap.
    /// </summary>
    public string ActionText => _membershipLevelService.IsEnabled(MembershipType.VIP)
        ? Strings.AddLayer
        : Strings.GetVIP;

    /// <summary>
    /// Compares with false on purpose: when MapDataSettings or _parameter is null the result is
    /// null, which is not false, so the action is hidden rather than shown.
    /// </summary>
    public virtual bool ShowAction => _parameter?.MapDataSettings?.HasWeatherLayer(_parameter.WeatherLayerType) == false;

    /// <summary>
    /// Created once in the constructor around Action. Unlike RelatedLayerClickCommand it has no
    /// setter, so the tap behaviour cannot be replaced from outside.
    /// </summary>
    public IMvxCommand ActionCommand { get; }

    /// <summary>
    /// Starts as a command around ShowRelatedWeatherLayerDetails that takes the tapped IListItem as
    /// its parameter; the public setter lets another object replace it after construction.
    /// </summary>
    public IMvxCommand RelatedLayerClickCommand { get; set; }

    #region MvxViewModelResult

    /// <summary>
    /// The MvvmCross result contract relies on this source: closing with a Result completes the
    /// task a caller is awaiting after Navigate. ViewDestroy cancels it when a finishing view
    /// leaves it still pending.
    /// </summary>
    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    #endregion

    /// <summary>
    /// Lets the base class hand back the saved parameters under this key on restore.
    /// </summary>
    protected override IList<string> BundleKeys { get; set; } = [BundleKey];

    /// <summary>
    /// Only stores the membership service and builds the converters and commands. No layer data
    /// exists until Prepare runs, so nothing here reads _parameter.
    /// </summary>
    public WeatherLayerDetailsViewModel(
        ICoreServices coreServices,
        IMembershipLevelService membershipLevelService,
        IUnitConversionFactory unitConversionFactory) 
        : base(coreServices)
    {
        _membershipLevelService = membershipLevelService;
        // Converters are created once per screen and reused for every legend label.
        _temperatureConverter = unitConversionFactory.CreateTemperatureConverter();
        _slowSpeedConverter = unitConversionFactory.CreateSlowSpeedConverter();
        _speedConverter = unitConversionFactory.CreateSpeedConverter();
        _lengthConverter = unitConversionFactory.CreateLengthConverter();

        // Both commands wrap private methods whose bodies run inside ExecuteProtected from the
        // base class. The commands read _parameter only when they are executed, not when they are
        // built here.
        ActionCommand = new FAMvxAsyncCommand(Action);
        RelatedLayerClickCommand = new FAMvxAsyncCommand<IListItem>(ShowRelatedWeatherLayerDetails);
    }

    /// <summary>
    /// Fills every display property from the parameters; _parameter must be set first because each
    /// getter reads it.
    /// </summary>
    public void Prepare(Parameters parameter)
    {
        _parameter = parameter;

        // The Get calls depend only on _parameter, not on one another, so their order affects only
        // which exception surfaces first. GetLayerDetails (when no description was passed),
        // GetHowToReadLayer, GetTips, GetRelatedLayersDescription and GetRelatedLayerTypes throw
        // for a type they do not list. Such an exception stops Prepare, so the later properties
        // keep their previous values and Image and ViewName are not updated.
        LayerDetails = GetLayerDetails();
        // Range comes from the type's time range and Updates from a fixed interval table; neither
        // depends on membership or preferences.
        Range = GetRangeValue();
        Updates = GetUpdatesValue();
        // Coverage and Animation never throw: one is a constant and the other a yes or no flag.
        Coverage = GetCoverageValue();
        Animation = GetAnimationValue();
        // HowToReadLayer uses its own switch and never falls back to WeatherLayerDescription,
        // unlike LayerDetails.
        HowToReadLayer = GetHowToReadLayer();
        // The legend reads the user's unit preferences at this moment, so its labels stay in the
        // units in effect when Prepare ran. A later change to preferences shows only after Prepare
        // runs again, for example after a restore.
        ScaleLegends = GetScaleLegends();
        Tips = GetTips();
        // The warning text and its danger flag come from two independent switches, so adding a
        // warned type or a danger-style type means editing both methods.
        SafeWarning = GetSafetyWarning();
        // SafeWarningIsDanger does not look at SafeWarning, so it stays true for its four types
        // even if a subclass overrides GetSafetyWarning to return null for them.
        SafeWarningIsDanger = GetSafetyWarningIsDanger();
        // RelatedLayersDescription uses no membership data; only the rows built next ask the
        // membership service for their badge.
        RelatedLayersDescription = GetRelatedLayersDescription();
        // Each related layer becomes a list item carrying its own explanatory subtitle.
        RelatedLayersTypes = GetRelatedLayerTypes()
            .Select(c => BuildRelatedLayer(c.type, c.description))
            .ToList();

        // The placeholder is the bare image name, while MediaUri places that same name inside a
        // remote address with a .jpg suffix. BuildRelatedLayer, by contrast, puts the bare name in
        // MediaUri for its rows. Both read the WeatherLayerType extension directly.
        Image = new Media
        {
            Placeholder = _parameter.WeatherLayerType.GetImage(),
            MediaUri = $"https://media.weather-layers.example/onboarding/weather/{_parameter.WeatherLayerType.GetImage()}.jpg"
        };
        
        // A name passed in wins over the type's default name.
        ViewName = _parameter.WeatherLayerName ?? _parameter.WeatherLayerType.GetName();
    }

    protected virtual string GetImage()
        => _parameter.WeatherLayerType.GetImage();

    /// <summary>
    /// A description passed in wins; otherwise the text is chosen by layer type, and a type not
    /// listed makes the switch expression throw.
    /// </summary>
    protected virtual string GetLayerDetails()
    {
        // The null-coalescing operator evaluates the switch only when no description was passed. A
        // caller-supplied description therefore also keeps an unlisted type from throwing here,
        // though the other tables in Prepare can still throw for it.
        return _parameter.WeatherLayerDescription ?? _parameter.WeatherLayerType switch
        {
            WeatherLayerType.WindDirection =>
                "Wind Particles displays animated particles showing wind direction and " +
                "flow patterns at 10 meters above ground level. These moving particles provide " +
                "visual representation of wind direction, helping anglers understand air movement " +
                "patterns for fishing strategy and safety planning.",
            WeatherLayerType.WindSpeed =>
                "Wind Speed displays surface wind speeds across global regions with real-time " +
                "animation support. This layer shows wind velocity measured at 10 meters above ground " +
                "level, essential for fishing safety and strategy planning. Color-coded data helps " +
                "anglers identify optimal fishing conditions and plan accordingly.",
            WeatherLayerType.WindChill =>
                "Wind Chill represents how cold it feels on exposed skin due to the combination " +
                "of air temperature and wind speed. Critical for cold-weather fishing safety, " +
                "this layer calculates the perceived temperature that determines frostbite risk " +
                "and equipment performance in winter conditions.",
            WeatherLayerType.OceanCurrentsDirection =>
                "Ocean Current Particles displays animated particles that show the direction and flow " +
                "patterns of ocean currents. These moving particles provide visual representation of " +
                "current direction, helping anglers understand water movement patterns and plan fishing " +
                "strategies accordingly.",
            WeatherLayerType.OceanCurrentsSpeed =>
                "Ocean Currents displays the speed and intensity of ocean current flows as " +
                "color-coded data showing water movement generated by wind, temperature " +
                "differences, and salinity variations. Essential for understanding water " +
                "circulation patterns that affect marine ecosystems and fishing conditions.",
            WeatherLayerType.AirPressure =>
                "Surface pressure (barometric pressure) shows atmospheric pressure at sea level, " +
                "measured in millibars or inches of mercury. This critical weather parameter " +
                "directly influences fish behavior and feeding patterns.",
            WeatherLayerType.Humidity =>
                "Relative humidity percentage showing the amount of moisture in the air relative " +
                "to the maximum amount the air can hold at that temperature. Essential for " +
                "understanding comfort levels and weather conditions.",
            WeatherLayerType.WaveDirection =>
                "Wave particles display real-time ocean wave direction and movement through " +
                "animated particle streams. This visualization shows wave energy flow patterns " +
                "and directional changes, essential for understanding wave behavior around " +
                "structures and coastal areas.",
            WeatherLayerType.SnowDepth =>
                "Snow Depth displays accumulated snow coverage measured in inches or centimeters " +
                "across land areas. This layer shows current snow accumulation and forecasted snowfall " +
                "amounts, essential for ice fishing access, winter fishing safety, and seasonal fishing planning.",
            WeatherLayerType.Rain =>
                "Precipitation displays rain, snow, sleet, and mixed precipitation intensity across " +
                "global regions. This layer shows both current conditions and forecast precipitation, " +
                "essential for fishing trip planning and understanding weather impact on fish behavior.",
            WeatherLayerType.UVIndex =>
                "UV Index (UVI) displays ultraviolet radiation levels from the sun on a scale " +
                "of 0-11+. This layer is essential for outdoor fishing safety, helping anglers " +
                "plan appropriate sun protection and understand optimal fishing times based on " +
                "UV exposure risks.",
            WeatherLayerType.CloudCoverage =>
                "Cloud Cover displays the percentage of sky covered by clouds, ranging from clear " +
                "skies (0%) to completely overcast conditions (100%). This layer is essential for " +
                "fishing planning, affecting light penetration, fish behavior, and angler comfort.",
            WeatherLayerType.SurfaceTemperatures =>
                "Temperature displays air temperature measured at 2 meters above ground level following " +
                "standard meteorological practices. This fundamental weather parameter directly influences " +
                "fish behavior, feeding patterns, and angler comfort across all fishing environments.",
            WeatherLayerType.Radar =>
                "Radar displays precipitation intensity and movement using Doppler radar technology. " +
                "This layer shows real-time and forecasted precipitation, making it essential for fishing " +
                "safety, timing decisions, and understanding weather patterns that affect fish behavior.",
            WeatherLayerType.SeaSurfaceTemperature =>
                "Sea Surface Temperature displays water temperature at the ocean surface measured " +
                "by satellite and buoy networks. This critical layer reveals thermal patterns that " +
                "drive fish behavior, feeding activity, and migration routes across marine environments.",
            WeatherLayerType.SatelliteVisible =>
                "Visible Satellite provides real-time imagery captured by weather satellites during daylight hours. " +
                "This layer shows cloud cover, storm systems, and surface features as they appear from space, " +
                "offering anglers a bird's-eye view of current weather conditions and visibility.",
            WeatherLayerType.DewPoint =>
                "Dew Points measure the temperature at which air becomes saturated with moisture and condensation begins to form. " +
                "This layer indicates comfort levels, fog potential, and visibility conditions that directly impact fishing comfort and safety planning.",
            WeatherLayerType.SwellDirection =>
                "Swell Direction displays animated particles showing the direction of ocean swells, long-period waves generated by distant weather systems. " +
                "Unlike wind waves, swells travel vast distances and indicate deep-water wave patterns that affect coastal fishing conditions.",
            WeatherLayerType.WindGusts =>
                "Wind Gusts displays peak wind speeds during brief, intense bursts that exceed sustained wind speeds. " +
                "These sudden increases in wind intensity create dangerous conditions for fishing and boating, making gust tracking essential for safety planning and trip timing.",
            WeatherLayerType.Lightning =>
                "Lightning activity data showing real-time and forecasted electrical storm activity. " +
                "Critical for fishing safety and planning, as lightning poses the greatest weather-related danger to anglers.",
            WeatherLayerType.Visibility =>
                "Atmospheric visibility conditions showing how far you can see through fog, mist, haze, and clear air. " +
                "Essential for boat navigation safety, spotting fish activity, and planning dawn/dusk fishing when visibility changes rapidly.",
            WeatherLayerType.WaveHeight =>
                "Significant wave height measurements showing the average height of the highest one-third of waves in an area. " +
                "Critical for boat safety, fishing technique selection, and understanding how wave action affects fish behavior and feeding patterns.",
            WeatherLayerType.WavePeriods =>
                "Wave period measures the time interval between successive wave crests passing a fixed point, expressed in seconds. " +
                "Reveals wave maturity, energy, and origin —essential for understanding sea conditions, boat handling, and fishing strategy selection.",
            WeatherLayerType.SwellHeight =>
                "Swell height displays mature wave systems generated by distant weather events, typically with longer periods and more organized patterns " +
                "than local wind waves. Essential for understanding offshore conditions, surf quality, and long distance wave energy impacts.",
            WeatherLayerType.SwellPeriods =>
                "Swell period measures the time interval between successive swell crests from organized wave systems generated by distant storms. " +
                "Longer periods indicate more mature, powerful swells that provide smoother conditions and carry energy across vast ocean distances."
        };
    }

    /// <summary>
    /// Builds the forecast range text from the layer's time range, dropping a zero end and clamping
    /// the past side to one day.
    /// </summary>
    protected virtual string GetRangeValue()
    {
        // Zero yields null so OfType<string> removes it from the join; positives get an explicit
        // plus sign.
        string AsString(int days)
            => days switch
               {
                   _ when days == 0 => null,
                   _ when days >= 0 => $"+{days}",
                   _ => $"{days}"
               };

        // AsRange supplies TimeSpans for both ends. Only the lower end is clamped, and only from
        // below, so a positive MinTime passes through unchanged: 1 day and 15 days give "+1 to +15
        // days".
        var range = _parameter.WeatherLayerType.AsRange();
        // The cast truncates toward zero, so -1.5 days becomes -1 and 15.9 days becomes 15.
        var min = (int)range.MinTime.TotalDays;
        // Any history longer than a day is shown as -1. Example: MinTime -3 days, MaxTime 15 days
        // gives "-1 to +15 days"; MinTime 0 gives "+15 days".
        min = Math.Max(min, -1);
        // MaxTime is not clamped. It is truncated the same way as MinTime, and a negative value
        // prints with its own minus sign and no plus.
        var max = (int)range.MaxTime.TotalDays;
        
        // The array keeps min before max, so the text reads from the past side to the future side,
        // and OfType<string> drops the nulls that AsString returns for zero. If both ends are
        // zero, nothing is left to join and the result is just " days" with a leading space. The
        // unit word stays "days" even for one day, as in "-1 to +1 days".
        return string.Join(" to ", new[] { AsString(min), AsString(max), }.OfType<string>()) + " days";
    }

    private string GetAnimationValue()
    {
        // IsAnimated drives this flag and the Animated tag on related-layer rows, so both report
        // animation the same way for a given type.
        return _parameter.WeatherLayerType.IsAnimated() ? "Yes" : "No";
    }

    /// <summary>
    /// Every layer is reported as global coverage.
    /// </summary>
    private string GetCoverageValue()
    {
        return "Global";
    }

    /// <summary>
    /// Update interval text per layer type; types not listed here, such as the ocean, wave and
    /// pressure layers, fall under the default six hours.
    /// </summary>
    private string GetUpdatesValue()
    {
        // Assigned on every path because the switch statement has a default. Unlike the switch
        // expressions elsewhere in this class, this method never throws for an unlisted type.
        string intervalString;
        // Cases that share a body are stacked as empty labels above one assignment, so each group
        // sets the string once and breaks.
        switch (_parameter.WeatherLayerType)
        {
            // Thirteen types share the hourly interval through stacked labels; adding a type to
            // this group needs only another case label above the assignment.
            case WeatherLayerType.Rain:
            case WeatherLayerType.SnowDepth:
            case WeatherLayerType.SurfaceTemperatures:
            case WeatherLayerType.DewPoint:
            case WeatherLayerType.Humidity:
            case WeatherLayerType.WindDirection:
            case WeatherLayerType.WindSpeed:
            case WeatherLayerType.WindGusts:
            case WeatherLayerType.WindChill:
            case WeatherLayerType.Visibility:
            case WeatherLayerType.CloudCoverage:
            case WeatherLayerType.UVIndex:
            case WeatherLayerType.SeaSurfaceTemperature:
                intervalString = "+1 hr";
                break;
            
            // SatelliteVisible alone gets the fifteen-minute interval.
            case WeatherLayerType.SatelliteVisible:
                intervalString = "+15 min";
                break;
            
            // Radar and Lightning share the shortest interval, five minutes.
            case WeatherLayerType.Radar:
            case WeatherLayerType.Lightning:
                intervalString = "+5 min";
                break;
                
            // Catches every value not named in the cases above, whatever the type.
            default:
                intervalString = "+6 hr";
                break;
        }
        
        return intervalString;
    }

    /// <summary>
    /// Explains how to read the layer on the map; a type not listed makes the switch expression
    /// throw.
    /// </summary>
    protected virtual string GetHowToReadLayer()
        => _parameter.WeatherLayerType switch
        {
            WeatherLayerType.WindDirection =>
                "Animated particles flow in the direction wind is blowing. Particle density, speed, and flow patterns " +
                "indicate wind strength and direction changes across different areas.",
            WeatherLayerType.WindSpeed =>
                "Wind speed information displays as a color-coded overlay on your map. Use timeline " +
                "controls to see how wind patterns evolve over time for both historical analysis " +
                "and future planning.",
            WeatherLayerType.WindChill =>
                "Wind chill temperatures display as color-coded data showing perceived temperature on exposed skin. Use timeline " +
                "controls to track changing conditions and plan exposure time accordingly.",
            WeatherLayerType.OceanCurrentsDirection =>
                "Animated particles flow in the direction of ocean currents. Particle density, speed, " +
                "and flow patterns indicate current strength and direction across different areas.",
            WeatherLayerType.OceanCurrentsSpeed =>
                "Ocean currents display as color-coded areas showing current speed intensity. Use timeline " +
                "controls to observe how current patterns change over time and identify areas of strong " +
                "or weak water movement.",
            WeatherLayerType.AirPressure =>
                "Surface pressure displays as color-coded areas showing pressure intensity across your " +
                "fishing area. Use timeline controls to track pressure changes over time - the key to " +
                "predicting fish activity windows.",
            WeatherLayerType.Humidity =>
                "Humidity displays relative humidity as a percentage, measuring how much moisture " +
                "the air contains compared to its maximum capacity at current temperature. This layer " +
                "helps anglers assess comfort levels, equipment performance, and visibility conditions for fishing activities.",
            WeatherLayerType.WaveDirection =>
                "Wave particles show as animated streams flowing in the direction waves are traveling. Particle color intensity " +
                "indicates wave height, while flow speed and density represent wave energy and frequency.",
            WeatherLayerType.SnowDepth =>
                "Snow depth appears as color-coded areas showing accumulation levels. Use timeline controls to track snow buildup over time " +
                "and plan ice fishing trips based on snow cover that affects ice formation and access routes.",
            WeatherLayerType.Rain =>
                "Precipitation appears as color-coded areas showing intensity levels from light drizzle to heavy storms. Use timeline " +
                "controls to track incoming weather systems and plan fishing trips around precipitation patterns.",
            WeatherLayerType.UVIndex =>
                "UV Index appears as color-coded areas showing radiation intensity levels. Use timeline controls to plan fishing trips around " +
                "peak UV hours and understand when sun protection is most critical for outdoor activities.",
            WeatherLayerType.CloudCoverage =>
                "Cloud cover appears as color-coded areas showing sky coverage percentage. Use timeline " +
                "controls to track cloud movement and plan fishing trips around optimal lighting conditions and weather stability.",
            WeatherLayerType.SurfaceTemperatures =>
                "Temperature data displays as color-coded information across your map area. Use " +
                "timeline controls to track daily temperature cycles and identify optimal fishing " +
                "periods based on thermal conditions.",
            WeatherLayerType.Radar =>
                "Radar intensity displays as color-coded precipitation levels measured in decibels of reflectivity (dBZ). Use timeline " +
                "animation to track storm movement, intensity changes, and precipitation timing.",
            WeatherLayerType.SeaSurfaceTemperature =>
                "Sea surface temperature displays as color-coded thermal zones across ocean areas. Use timeline controls to track " +
                "seasonal warming/cooling cycles and identify productive thermal boundaries.",
            WeatherLayerType.SatelliteVisible =>
                "Visible satellite imagery shows reflected sunlight from clouds, land, and water surfaces. " +
                "Brighter areas indicate thicker clouds or reflective surfaces, while darker areas show clear skies or water.",
            WeatherLayerType.DewPoint =>
                "Dew points appear as color-coded areas showing the temperature at which the air becomes saturated. Higher values indicate " +
                "more moisture in the air, and areas where the dew point approaches the air temperature are prone to fog and condensation.",
            WeatherLayerType.SwellDirection =>
                "Animated particles flow in the direction swells are traveling. Particle movement shows how long-period waves approach " +
                "coastlines and interact with underwater topography.",
            WeatherLayerType.WindGusts =>
                "Wind gusts information displays as a color-coded overlay on your map. Use timeline " +
                "controls to see how wind patterns evolve over time for both historical analysis " +
                "and future planning.",
            WeatherLayerType.Lightning =>
                "Lightning data appears as color-coded points showing individual strikes with timing information. " +
                "Each strike is color-coded by age, with the most recent strikes appearing white and older strikes appearing in yellow, " +
                "orange, and red as they fade over time.",
            WeatherLayerType.Visibility =>
                "Visibility appears as color-coded areas showing atmospheric clarity in miles or kilometers. " +
                "Darker areas indicate reduced visibility while lighter areas show clear conditions.",
            WeatherLayerType.WaveHeight =>
                "Wave height appears as color-coded areas showing significant wave height in feet or meters. " +
                "This represents the average of the highest one-third of waves, not the maximum wave height.",
            WeatherLayerType.WavePeriods =>
                "Wave periods appear as color-coded areas showing the time between successive wave crests in seconds. " +
                "Longer periods indicate mature swells from distant storms, while shorter periods indicate choppy, locally generated wind waves.",
            WeatherLayerType.SwellHeight =>
                "Swell height appears as color-coded areas showing the height of organized wave systems from distant storms. " +
                "Unlike wind waves, swells maintain their energy over long distances and provide more predictable conditions.",
            WeatherLayerType.SwellPeriods =>
                "Swell periods appear as color-coded areas showing the dominant period in seconds. " +
                "Longer periods represent mature swells from distant storms, while shorter periods indicate younger, less organized wave systems."
        };

    /// <summary>
    /// Lightning shows strike age rather than a value, so it gets its own title instead of
    /// "&lt;name&gt; Scale".
    /// </summary>
    private string GetScaleTitle()
        => _parameter.WeatherLayerType == WeatherLayerType.Lightning
            ? "Lightning Strike Timing"
            : _parameter.WeatherLayerType.GetName() + " Scale";
    
    /// <summary>
    /// Builds the colour legend in the user's units and picks at most five evenly spaced labels;
    /// returns null when the scale has no steps or no ranges.
    /// </summary>
    protected virtual WeatherScale GetScaleLegends()
    {
        // Limits the number of labels only; every colour step still goes into the scale. With two
        // to five steps, each step gets its own label.
        const int maxSteps = 5;

        // Read once so every label in this legend uses the same unit ids. ConvertLabel sends
        // Meters, Celsius and MetersPerSecond points to the matching converter with the preferred
        // unit id. It formats the other unit types with fixed .NET custom format strings, which
        // use the current culture's decimal separator, and an unknown unit type gives an empty
        // label.
        var preferences= Preferences.UserPreferences;
        // ScaleByType gives the colour steps, their unit type and the ranges for this layer type;
        // Ranges is used only in the null check below.
        var scales = WeatherScales.ScaleByType(_parameter.WeatherLayerType);

        // A null or empty step list, or null ranges, yields no legend, and ScaleLegends becomes
        // null rather than an empty scale.
        if (scales.Steps == null || scales.Steps.Length == 0 || scales.Ranges == null)
        {
            // Returning here skips the label work entirely, so GetScaleTitle is not called for
            // such layers.
            return null;
        }

        // Each step becomes one colour entry, in step order, built from its R, G and B components
        // only, with its point already converted to a label. The Percentage format "0%" multiplies
        // by 100, so a point of 0.5 shows as "50%". "0.##" turns 3.14159 into "3.14" and 2 into
        // "2", and "0.# mbar" turns 1000 into "1000 mbar". "0 s", "0 °" and "0 dBZ" round to whole
        // numbers.
        var colors = scales.Steps
            .Select(c => new WeatherColorLegend(FAColorResolved.FromRGB(c.R, c.G, c.B), ConvertLabel(c.Point, scales.UnitType, preferences)))
            .ToArray();

        // With 9 colours: count = 5, indexMultiplier = 9 / 4 = 2.25, picked indices 0, 2, 4, 6 and
        // 9, the last clamped to 8, so the first and last colours always get a label. With 3
        // colours: multiplier 1.5, indices 0, 1, 3 clamped to 2.
        var count = int.Min(maxSteps, colors.Length);
        // Clamping is needed because the last slot scales to the full colour count, one past the
        // final index. With 4 colours the multiplier is 4 / 3, so slot 3 maps to 4, which is
        // clamped to 3.
        var maxIndex = colors.Length - 1;
        // The divisor is float so the spacing keeps its fraction; integer division would bunch the
        // labels toward the start.
        var indexMultiplier = colors.Length / (count - 1f);

        // Slots 0 to count - 1 are scaled, truncated toward zero and clamped. With 5 colours the
        // multiplier is 1.25 and the picks are 0, 1, 2, 3 and 5 clamped to 4. With 6 colours it is
        // 1.5 and the picks are 0, 1, 3, 4 and 6 clamped to 5, so index 2 gets no label.
        var labels = Enumerable.Range(0, count)
            .Select(c => int.Min(maxIndex, (int)(c * indexMultiplier)))
            .Select(i => colors[i].Label)
            .ToArray();
        
        // The title comes from GetScaleTitle. The scale receives every colour but only the picked
        // labels, so the colour and label counts differ once there are more than five steps.
        return new WeatherScale(GetScaleTitle(), colors, labels);
    }

    /// <summary>
    /// Formats a raw scale value for its unit type; length, temperature and speed follow the user's
    /// preferred units, the rest use fixed formats.
    /// </summary>
    private string ConvertLabel(float value, UnitType scalesUnitType, IPreferencesModel preferences)
        => scalesUnitType switch
        {
            UnitType.Meters => _lengthConverter.GetString(preferences.LengthUnit.Id, value, 1),
            UnitType.Seconds => value.ToString("0 s"),
            UnitType.Celsius => _temperatureConverter.GetString(preferences.TemperatureUnit.Id, value),
            UnitType.RawNumber => value.ToString("0.##"),
            UnitType.Percentage => value.ToString("0%"),
            UnitType.MbarPressure => value.ToString("0.# mbar"),
            UnitType.MetersPerSecond => _slowSpeedConverter.GetString(preferences.SpeedUnit.Id, value),
            UnitType.NormalizedDegrees => value.ToString("0 °"),
            UnitType.MillimetersPerSecond => value.ToString("0.### mm/s"),
            UnitType.dBZ => value.ToString("0 dBZ"),
            _ => string.Empty
        };

    /// <summary>
    /// Four fishing tips per layer type; a type not listed makes the switch expression throw.
    /// </summary>
    protected virtual Tip[] GetTips()
        => _parameter.WeatherLayerType switch
        {
            WeatherLayerType.WindDirection =>
            [
                new Tip(
                    "Casting Strategy",
                    "Use particle flow to plan casting angles and lure presentation. Cast with the wind for distance, across the wind for accuracy control."),
                new Tip(
                    "Boat Positioning",
                    "Position your boat relative to wind direction for optimal drift patterns and comfortable fishing angles. Use wind to your advantage."),
                new Tip(
                    "Structure Fishing",
                    "Wind direction determines which side of structure provides protection and which side creates feeding opportunities from wind-blown bait."),
                new Tip(
                    "Safety Planning",
                    "Monitor particle convergence areas where opposing winds meet. These zones can create unpredictable and dangerous conditions.")
            ],
            WeatherLayerType.WindSpeed =>
            [
                new Tip(
                    "Safety First",
                    "Always check wind forecasts before heading out. Winds above 25 mph can create dangerous conditions for small boats and should be avoided."),
                new Tip(
                    "Light Winds (0-10 Mph)",
                    "Perfect for surface fishing techniques like topwater lures. Glass-calm conditions allow for precise lure presentation and better fish detection."),
                new Tip(
                    "Moderate Winds (10-20 Mph)",
                    "Excellent for drift fishing and working wind-blown points where baitfish congregate. Use wind to your advantage for natural lure movement."),
                new Tip(
                    "Strong Winds (20+ Mph)",
                    "Focus on protected areas like coves and creek mouths. Fish deeper water where wind disturbance is minimized and use heavier lures.")
            ],
            WeatherLayerType.WindChill =>
            [
                new Tip(
                    "Pre-Trip Planning",
                    "Check wind chill forecasts 24-48 hours ahead. Plan shorter trips when wind chill drops below 20°F and avoid fishing when below 0°F."),
                new Tip(
                    "Gear Preparation",
                    "Wind chill affects equipment performance. Batteries drain faster, reels may freeze, and line becomes brittle. Pack backup gear and hand warmers."),
                new Tip(
                    "Safety Timing",
                    "Use timeline controls to identify the warmest periods of the day. Plan active fishing during temperature peaks and shelter during wind chill lows."),
                new Tip(
                    "Ice Fishing Conditions",
                    "Wind chill is critical for ice fishing safety. Extreme wind chill can make ice unsafe to access and creates life-threatening exposure conditions.")
            ],
            WeatherLayerType.OceanCurrentsDirection =>
            [
                new Tip(
                    "Find Current Breaks",
                    "Look for areas where particle flows change direction or speed. These current breaks concentrate baitfish and attract predators."),
                new Tip(
                    "Track Bait Movement",
                    "Follow particle flow to understand how currents transport baitfish and nutrients. Fish often position themselves to ambush prey in current flows."),
                new Tip(
                    "Plan Drift Patterns",
                    "Use particle direction to plan your boat drift and lure presentation. Work with the current rather than against it for natural presentations."),
                new Tip(
                    "Identify Upwelling Zones",
                    "Watch for particles moving upward from deeper water toward shore. These upwelling areas bring nutrients and attract marine life.")
            ],
            WeatherLayerType.OceanCurrentsSpeed =>
            [
                new Tip(
                    "Study Seasonal Patterns",
                    "Use timeline controls to observe how currents change seasonally. This affects baitfish migration routes and feeding areas."),
                new Tip(
                    "Find Current Breaks",
                    "Look for areas where different current speeds meet. These boundaries often concentrate marine life and baitfish."),
                new Tip(
                    "Monitor Upwelling Areas",
                    "Identify where currents bring cooler, nutrient-rich water to the surface — prime fishing zones for pelagic species."),
                new Tip(
                    "Combine With Temperature",
                    "Layer with sea surface temperature data to find thermal breaks created by current boundaries.")
            ],
            WeatherLayerType.AirPressure =>
            [
                new Tip(
                    "Rising Pressure (High Activity)",
                    "Fish feed aggressively as pressure increases - excellent fishing conditions often lasting 12-24 hours."),
                new Tip(
                    "Falling Pressure (Moderate Activity)",
                    "Fish may still feed but become more selective - adjust to slower presentations and natural baits"),
                new Tip(
                    "Stable High Pressure (Variable)",
                    "Consistent feeding patterns, good for targeting specific structure and using proven techniques"),
                new Tip(
                    "Visibility Assessment",
                    "Fish may be less active - focus on deeper water, slower presentations, and live bait")
            ],
            WeatherLayerType.Humidity =>
            [
                new Tip(
                    "Equipment Protection",
                    "High humidity (above 70%) causes condensation on electronics and optics. " +
                    "Use moisture-resistant cases and anti-fog treatments."),
                new Tip(
                    "Comfortable Planning",
                    "Plan longer trips during comfortable humidity levels (30-50%). High humidity " +
                    "increases fatigue and reduces fishing endurance."),
                new Tip(
                    "Insect Activity Correlation",
                    "Moderate humidity (40-60%) increases insect activity, leading to more surface " +
                    "feeding by fish during dawn and dusk periods."),
                new Tip(
                    "Visibility Assessment",
                    "Humidity approaching 100% often creates fog and reduced visibility. Monitor " +
                    "for safe navigation and fishing conditions.")
            ],
            WeatherLayerType.WaveDirection =>
            [
                new Tip(
                    "Convergence Zones",
                    "Look for areas where particle streams meet or slow down - these create " +
                    "feeding opportunities as baitfish get concentrated"),
                new Tip(
                    "Wave Shadows",
                    "Identify calm water behind structures where particles move slowly - prime " +
                    "spots for targeting spooked fish"),
                new Tip(
                    "Refraction Patterns",
                    "Watch how waves bend around underwater features - these areas often hold fish " +
                    "and create unique fishing opportunities"),
                new Tip(
                    "Timing Wave Sets",
                    "Use animation timeline to predict larger wave sets and plan your fishing " +
                    "approach during calmer periods")
            ],
            WeatherLayerType.SnowDepth =>
            [
                new Tip(
                    "Ice Fishing Access",
                    "Snow depths over 8 inches significantly impact ice fishing access. Plan " +
                    "alternative routes and bring snowshoes or other snow gear for deep accumulations."),
                new Tip(
                    "Ice Safety Concerns",
                    "Heavy snow insulates ice and can hide thickness variations. Snow depth affects " +
                    "ice formation rates and structural integrity for ice fishing safety."),
                new Tip(
                    "Equipment Planning",
                    "Monitor snow forecasts to pack appropriate gear. Deep snow requires additional " +
                    "insulation, traction devices, and emergency supplies for winter fishing."),
                new Tip(
                    "Seasonal Fishing Strategy",
                    "Use snow depth trends to plan seasonal fishing transitions. Heavy snow cover can extend " +
                    "ice fishing seasons while limiting shore access.")
            ],
            WeatherLayerType.Rain =>
            [
                new Tip(
                    "Storm Timing",
                    "Use animation timeline to see storm movement speed and arrival times. Plan " +
                    "fishing windows before, during light rain, or after storms pass"),
                new Tip(
                    "Intensity Analysis",
                    "Light precipitation (green) often improves fishing. Heavy precipitation (red/orange) " +
                    "requires safety precautions and shelter planning"),
                new Tip(
                    "Pattern Recognition",
                    "Look for precipitation edges and gaps in coverage - these transitional areas " +
                    "often concentrate fish as conditions change"),
                new Tip(
                    "Weekly Planning",
                    "Use 15-day forecast range to plan fishing trips around optimal weather windows " +
                    "and avoid extended bad weather periods")
            ],
            WeatherLayerType.UVIndex =>
            [
                new Tip(
                    "Altitude Awareness",
                    "UV intensity increases with elevation. Mountain lake fishing requires extra protection " +
                    "even at moderate UVI levels"),
                new Tip(
                    "Water Reflection Factor",
                    "Water reflects up to 15% of UV rays back at you. Open water fishing doubles your exposure " +
                    "compared to land-based activities"),
                new Tip(
                    "Cloud Penetration",
                    "Up to 80% of UV rays penetrate clouds. Don't skip protection on overcast days, especially " +
                    "during high UVI periods"),
                new Tip(
                    "Equipment Protection",
                    "High UV can damage fishing equipment and electronics. Store gear in shade and use UV-resistant " +
                    "covers when possible")
            ],
            WeatherLayerType.CloudCoverage =>
            [
                new Tip(
                    "Moving Cloud Systems",
                    "Use animation timeline to see approaching cloud systems that often trigger " +
                    "pre-frontal feeding activity"),
                new Tip(
                    "Light Management",
                    "Heavy overcast (75-100%) eliminates glare and allows fish to feed in shallower " +
                    "water throughout the day"),
                new Tip(
                    "Seasonal Variations",
                    "Summer cloud cover provides relief from heat, while winter clouds can " +
                    "indicate warming trends and improved fishing"),
                new Tip(
                    "Equipment Adjustment",
                    "Clear skies require polarized glasses and natural bait colors; overcast " +
                    "days favor bright lures and aggressive presentations")
            ],
            WeatherLayerType.SurfaceTemperatures =>
            [
                new Tip(
                    "Daily Temperature Cycles",
                    "Use timeline animation to identify the coolest and warmest parts of the day. " +
                    "Fish often feed most actively during temperature transitions at dawn and dusk."),
                new Tip(
                    "Seasonal Patterns",
                    "Track temperature trends over weeks to understand seasonal migration patterns. " +
                    "Fish move to maintain optimal body temperature as seasons change."),
                new Tip(
                    "Front Prediction",
                    "Watch for rapid temperature drops indicating approaching fronts. Fish often " +
                    "feed aggressively before frontal passages and become inactive during temperature plunges."),
                new Tip(
                    "Comfort Planning",
                    "Plan your clothing and gear based on temperature forecasts. Extreme temperatures " +
                    "affect angler performance and safety as much as fish behavior.")
            ],
            WeatherLayerType.Radar =>
            [
                new Tip(
                    "Pre-Storm Fishing",
                    "Fish often feed aggressively before storms arrive. Use radar to time your trip " +
                    "for the 1-2 hours before precipitation reaches your area."),
                new Tip(
                    "Storm Tracking",
                    "Watch radar animation to determine storm speed and direction. Fast-moving cells " +
                    "may pass quickly, allowing you to resume fishing sooner."),
                new Tip(
                    "Post-Storm Opportunities",
                    "After storms pass, fish often become very active as insects are washed into " +
                    "the water and oxygen levels increase from rainfall."),
                new Tip(
                    "Safety Planning",
                    "Never fish during moderate or heavy precipitation (yellow, orange, red on radar). " +
                    "Plan shelter locations and exit routes before storms arrive.")
            ],
            WeatherLayerType.SeaSurfaceTemperature =>
            [
                new Tip(
                    "Target Thermal Breaks",
                    "Fish concentrate along temperature boundaries where different water masses meet. " +
                    "Look for sharp color transitions on the thermal map."),
                new Tip(
                    "Track Seasonal Patterns",
                    "Use timeline animation to understand seasonal temperature cycles. Fish migrate " +
                    "following their preferred temperature ranges."),
                new Tip(
                    "Find Upwelling Zones",
                    "Cool water areas near shore often indicate upwelling, nutrient-rich zones that " +
                    "attract baitfish and predators."),
                new Tip(
                    "Combine With Currents",
                    "Layer with ocean currents to understand how thermal waters move. Current " +
                    "convergences often create the best fishing spots.")
            ],
            WeatherLayerType.SatelliteVisible =>
            [
                new Tip(
                    "Storm System Tracking",
                    "Use recent satellite images to see the big picture of approaching weather systems. " +
                    "Spiral patterns indicate organized storm systems."),
                new Tip(
                    "Visibility Assessment",
                    "Bright white areas indicate thick clouds with poor visibility and likely " +
                    "precipitation. Plan accordingly for safe navigation."),
                new Tip(
                    "Clear Water Identification",
                    "Very dark areas over water indicate clear skies and calm conditions - ideal " +
                    "for sight fishing and navigation."),
                new Tip(
                    "Historical Comparison",
                    "Compare images from recent days to understand weather pattern trends and " +
                    "predict future conditions for trip planning.")
            ],
            WeatherLayerType.DewPoint =>
            [
                new Tip(
                    "Fog Prediction",
                    "Monitor dew point approaching air temperature overnight. When they're within 5°F, " +
                    "expect fog formation that reduces visibility for morning fishing."),
                new Tip(
                    "Comfort Planning",
                    "Dew points above 60°F feel sticky and oppressive. Plan extra hydration and " +
                    "cooling strategies for extended fishing trips in high moisture conditions."),
                new Tip(
                    "Gear Considerations",
                    "High dew points cause condensation on equipment. Prepare anti-fog treatments " +
                    "for optics and waterproof storage for electronics."),
                new Tip(
                    "Daily Cycles",
                    "Dew points typically peak in late afternoon and drop overnight. Use timeline " +
                    "animation to identify the most comfortable fishing periods.")
            ],
            WeatherLayerType.SwellDirection =>
            [
                new Tip(
                    "Surf Fishing Setup",
                    "Position yourself relative to swell direction for optimal casting angles. " +
                    "Swells create the most consistent surf fishing conditions."),
                new Tip(
                    "Structure Fishing",
                    "Swells push baitfish against structure from specific directions. Fish the " +
                    "downswell side of reefs and points for ambush predators."),
                new Tip(
                    "Beach Access Planning",
                    "Swell direction determines which beaches have calmer launch conditions. " +
                    "Choose launch sites on the protected side of incoming swells."),
                new Tip(
                    "Offshore Navigation",
                    "Large swells create rolling seas that affect boat handling. Plan routes " +
                    "and fishing spots considering swell direction and size."),
            ],
            WeatherLayerType.WindGusts =>
            [
                new Tip(
                    "Safety Planning",
                    "Monitor gust forecasts before departure. Cancel trips when gusts exceed 35 mph, and always have an exit strategy when gusts approach 25 mph."),
                new Tip(
                    "Timing Strategy",
                    "Fish during periods between gust episodes. Use timeline animation to identify windows of lower gust activity for safer angling."),
                new Tip(
                    "Equipment Considerations",
                    "Strong gusts affect casting accuracy and boat control. Use heavier tackle and shorter leaders during gusty conditions to maintain control."),
                new Tip(
                    "Shelter Identification",
                    "Identify protected areas before fishing. Coves, leeward shores, and structures provide wind protection during sudden gust events.")
            ],
            WeatherLayerType.Lightning =>
            [
                new Tip(
                    "30-30 Rule",
                    "When you see lightning, count to 30. If you hear thunder before reaching 30, seek shelter immediately. Wait 30 minutes after the last thunder before resuming fishing."),
                new Tip(
                    "Pre-Trip Planning",
                    "Check lightning forecasts before departing. Even distant storms can move quickly and become dangerous. Plan shelter locations near your fishing spots."),
                new Tip(
                    "High-Risk Activities",
                    "Avoid fishing during any lightning activity. Metal fishing rods, boats, and elevated positions make anglers prime lightning targets. No fish is worth the risk."),
                new Tip(
                    "Safe Shelter",
                    "If caught in the open, avoid water, high ground, isolated trees, and metal objects. Crouch low with feet together if no substantial shelter is available.")
            ],
            WeatherLayerType.Visibility =>
            [
                new Tip(
                    "Plan Around Morning Fog",
                    "Use timeline controls to see when visibility improves in the morning. Plan to launch later if dense fog is predicted to burn off by 8-10 AM, ensuring safer navigation and better fishing conditions."),
                new Tip(
                    "Navigation Safety First",
                    "In visibility below 2 miles, use GPS navigation exclusively and reduce speed significantly. Know your area's navigation hazards and have backup plans for returning to launch in deteriorating conditions."),
                new Tip(
                    "Fish Behavior in Low Visibility",
                    "Fish often feed more actively in low-light conditions created by fog and mist. Focus on shallow areas and use lures that create vibration or noise to help fish locate your prsentation."),
                new Tip(
                    "Equipment Considerations",
                    "Fog and mist create moisture that can affect electronics and optics. Bring lens clothes, waterproof cases, and ensure your GPS and fish finder have fresh batteries as backup power sources.")
            ],
            WeatherLayerType.WaveHeight =>
            [
                new Tip(
                    "Safety Planning by Boat Size",
                    "Small boats (under 20 ft) should avoid waves over 3 feet. Medium boats (20-30 ft) should be cautious in waves over 5 ft."),
                new Tip(
                    "Wave-Protected Fishing Areas",
                    "Use wave direction data to find lee sides of islands, points, and structure that provide protection from dominant wave direction. These calmer areas often concentrate baitfish and feeding predators."),
                new Tip(
                    "Technique Selection Based on Waves",
                    "Calm conditions (0-2 ft): Use topwater lures and light tackle. Moderate waves (2-5 ft): Switch to heavier lures and deeper presentations. Rough conditions (5+ ft): Focus on bottom fishing and structure."),
                new Tip(
                    "Timing Your Trip",
                    "Use timeline controls to identify the calmest periods during your planned fishing days. Early morning often has the calmest conditions before afternoon winds build waves.")
            ],
            WeatherLayerType.WavePeriods =>
            [
                new Tip(
                    "Reading Wave Comfort Levels",
                    "Short periods (under 7 seconds) create choppy, uncomfortable conditions regardless of wave height. Long periods (12+ seconds) provide smoother rides even with larger waves. Use this to plan more comfortable fishing trips."),
                new Tip(
                    "Identifying Mixed sea Conditions",
                    "When areas show varying periods, expect confused seas with waves from multiple directions. These conditions make boat handling more challenging and can scatter baitfish, affecting fishing success."),
                new Tip(
                    "Timing Offshore Trips",
                    "Plan offshore trips when long-period swells (10+ seconds) are forecast. These provide safer, more comfortable conditions for reaching distant fishing grounds and staying on fish longer."),
                new Tip(
                    "Anchor and Drift Strategy",
                    "Long-period waves create more predictable boat movement when anchored or drifting. Short periods cause erratic movement that can spook fish and make precise presentations difficult.")
            ],
            WeatherLayerType.SwellHeight =>
            [
                new Tip(
                    "Offshore Fishing in Swells",
                    "Moderate swells (10 to 15 feet) with long periods can provide excellent offshore fishing conditions. The organized wave pattern makes boat handling more predictable than equivalent wind wave conditions."),
                new Tip(
                    "Reading Swell Direction for Structure",
                    "Use swell direction to understand how waves interact with underwater structure, reefs, and drop offs. Swells approaching structure from specific angles can create upwelling and concentrate baitfish."),
                new Tip(
                    "Timing Swell Arrival",
                    "Use timeline controls to track incoming swell systems. Large swells often arrive 12 to 24 hours before associated storm weather, providing fishing opportunities before conditions deteriorate."),
                new Tip(
                    "Distinguishing Swell From Wind Waves",
                    "Compare swell height with local wind speed. If swell height exceeds what local winds could generate, you're seeing energy from distant storms, often providing more stable fishing conditions.")
            ],
            WeatherLayerType.SwellPeriods =>
            [
                new Tip(
                    "Identifying Premium Offshore Conditions",
                    "Look for swell periods of 14+ seconds for the smoothest offshore fishing conditions. These mature swells provide predictable boat movement and comfortable fishing even with larger wave heights."),
                new Tip(
                    "Tracking Distant Storm Systems",
                    "Use timeline controls to watch swell periods increase as distant storm generated swells arrive. This can provide advance warning of changing conditions 24 to 48 hours before the storms arrive."),
                new Tip(
                    "Boat Handling in Different Periods",
                    "Short periods (under 10 seconds) require constant boat adjustments and make anchoring difficult. Long periods (12+ seconds) allow for smoother fishing and more stable boat positioning."),
                new Tip(
                    "Timing Arrivals for Pure Swell",
                    "Plan fishing trips when long period swells arrive before associated local weather. This provides the cleanest, most organized wave conditions for offshore and nearshore fishing.")
            ]
        };

    /// <summary>
    /// Layers without a listed warning return null, so no warning is shown for them.
    /// </summary>
    protected virtual string GetSafetyWarning()
        => _parameter.WeatherLayerType switch
        {
            WeatherLayerType.WindSpeed =>
                "Wind conditions can change rapidly and significantly affect boat handling and safety. " +
                "Always monitor real-time conditions and have an exit strategy when fishing in areas prone to " +
                "sudden wind changes.",
            WeatherLayerType.WindChill =>
                "Wind chill can be life-threatening. Frostbite can occur in exposed skin within minutes in " +
                "extreme conditions.",
            WeatherLayerType.OceanCurrentsSpeed =>
                "Strong ocean currents can significantly affect boat handling and fuel consumption. Always factor " +
                "current speed and direction into your navigation planning, especially for smaller vessels.",
            WeatherLayerType.WaveDirection =>
                "Always check wave forecasts before heading out. Waves above 6 feet can create dangerous " +
                "conditions for small boats, especially when combined with wind and currents.",
            WeatherLayerType.UVIndex =>
                "Water reflects UV rays, significantly increasing exposure during fishing. Even on cloudy " +
                "days, UV radiation can cause sunburn and long-term skin damage. Always use appropriate " +
                "sun protection based on UVI levels.",
            WeatherLayerType.CloudCoverage =>
                "Rapidly increasing cloud cover often indicates approaching weather systems. Monitor cloud " +
                "cover changes alongside other weather parameters for early warning of potentially dangerous conditions.",
            WeatherLayerType.SurfaceTemperatures =>
                "Extreme temperatures pose serious health risks. Temperatures below 32°F risk hypothermia " +
                "and frostbite, while temperatures above 90°F risk heat exhaustion and dehydration. Always " +
                "dress appropriately and carry emergency supplies for temperature extremes.",
            WeatherLayerType.Radar =>
                "Radar precipitation often accompanies dangerous weather conditions including lightning, high " +
                "winds, and flash flooding.",
            WeatherLayerType.WindGusts =>
                "Wind conditions can change rapidly and significantly affect boat handling and safety. " +
                "Always monitor real-time conditions and have an exit strategy when fishing in areas prone to " +
                "sudden wind changes.",
            WeatherLayerType.Lightning =>
                "Lightning kills more people in outdoor recreation than any other weather phenomenon. If " +
                "lightning is present within 6 miles, immediately seek substantial shelter and wait at least 30 minutes after the last " +
                "thunder before returning to water. Your safety is more important than any fishing opportunity.",
            WeatherLayerType.Visibility =>
                "Never fish in visibility below 1 mile without proper navigation equipment. Fog can develop " +
                "or thicken rapidly, potentially stranding you far from shore. Always carry a GPS " +
                "device, marine radio, and whistle. Inform someone of your fishing plan and expected return " +
                "time. If fog develops while you're fishing, proceed slowly using GPS navigation and " +
                "sound signals to avoid collisions with other vessels.",
            WeatherLayerType.WaveHeight =>
                "Wave conditions can change rapidly; always check local forecasts before heading out.",
            _ => null
        };

    /// <summary>
    /// Only these four types show their warning in the danger style; all other warnings, Lightning
    /// included, use the normal style.
    /// </summary>
    protected virtual bool GetSafetyWarningIsDanger()
        => _parameter.WeatherLayerType is WeatherLayerType.WindSpeed or 
           WeatherLayerType.WindGusts or 
           WeatherLayerType.WindChill or 
           WeatherLayerType.UVIndex;

    /// <summary>
    /// Intro text above the related layer list; a type not listed makes the switch expression
    /// throw.
    /// </summary>
    protected virtual string GetRelatedLayersDescription()
    {
        // A switch expression without a discard arm, so only listed types have an intro.
        // GetRelatedLayerTypes has the same shape, so a new layer type needs an entry in both, and
        // in the other throwing tables, before Prepare succeeds for it.
        return _parameter.WeatherLayerType switch
        {
            WeatherLayerType.WindDirection =>
                "Maximize your wind analysis by combining Wind Particles with these complementary layers for complete understanding of atmospheric conditions.",

            WeatherLayerType.WindSpeed =>
                "Enhance your wind analysis by combining Wind Speed with these complementary " +
                "layers for comprehensive weather planning.",

            WeatherLayerType.WindChill =>
                "Maximize your cold-weather fishing safety by combining Wind Chill with these essential layers for comprehensive winter conditions analysis.",

            WeatherLayerType.OceanCurrentsDirection =>
                "Maximize your current analysis by combining Ocean Current Particles with these complementary layers for complete understanding of marine conditions.",

            WeatherLayerType.OceanCurrentsSpeed =>
                "Enhance your analysis by combining Ocean Currents with these complementary " +
                "layers for a complete marine conditions picture.",

            WeatherLayerType.AirPressure =>
                "Combine Surface Pressure with these layers for a complete weather analysis and " +
                "fishing strategy.",

            WeatherLayerType.Humidity =>
                "Enhance your moisture analysis by combining Humidity with these temperature and atmospheric layers for comprehensive comfort and environmental assessment.",

            WeatherLayerType.WaveDirection =>
                "Combine Wave Particles with these layers for complete wave analysis and " +
                "optimal fishing conditions.",

            WeatherLayerType.SnowDepth =>
                "Enhance your winter weather analysis by combining Snow Depth with these atmospheric layers for comprehensive cold-season fishing planning.",

            WeatherLayerType.Rain =>
                "Combine Rain with these layers for complete weather analysis and optimal fishing strategy.",

            WeatherLayerType.UVIndex =>
                "Combine UVI with these layers for complete outdoor fishing safety and comfort planning.",

            WeatherLayerType.CloudCoverage =>
                "Combine Cloud Cover with these layers for complete weather analysis and fishing optimization.",

            WeatherLayerType.SurfaceTemperatures =>
                "Combine Surface Temperature with these layers to understand complete environmental " +
                "conditions affecting fish behavior and angler success.",

            WeatherLayerType.Radar =>
                "Enhance your precipitation analysis by combining Radar with these layers for comprehensive " +
                "storm tracking and fishing planning..",

            WeatherLayerType.SeaSurfaceTemperature =>
                "Combine Sea Surface Temperature with these marine layers for comprehensive ocean " +
                "condition analysis and fishing strategy development.",

            WeatherLayerType.SatelliteVisible =>
                "Enhance your satellite analysis by combining Visible Satellite with these layers for comprehensive " +
                "weather assessment and fishing planning.",

            WeatherLayerType.DewPoint =>
                "Enhance your moisture analysis by combining Dew Points with these temperature and atmospheric layers for comprehensive comfort and visibility planning.",

            WeatherLayerType.SwellDirection =>
                "Enhance your wave analysis by combining Swell Direction with these marine layers for comprehensive understanding of ocean wave conditions.",

            WeatherLayerType.WindGusts =>
                "Maximize your wind safety analysis by combining Wind Gusts with these atmospheric layers for comprehensive understanding of dangerous wind conditions.",

            WeatherLayerType.Lightning =>
                "Combine Lightning with these layers for comprehensive storm analysis and safety planning.",

            WeatherLayerType.Visibility =>
                "Combine Visibility with these atmospheric layers to understand fog formation patterns and predict when visibility conditions will improve or deteriorate.",

            WeatherLayerType.WaveHeight =>
                "Enhance wave analysis by combining Wave Height with these complementary " +
                "layers for comprehensive marine conditions assessment and fishing strategy planning.",

            WeatherLayerType.WavePeriods =>
                "Combine Wave Periods with these marine layers to understand complete wave characteristics " +
                "and their impact on fishing conditions and boat safety",

            WeatherLayerType.SwellHeight =>
                "Combine Swell Height with these marine layers to understand complete swell characteristics " +
                "and distinguish between local wind waves and distant storm generated swells.",

            WeatherLayerType.SwellPeriods =>
                "Combine Swell Periods with these marine layers to understand complete swell characteristics " +
                "and distinguish between mature distant swells and local wave conditions."
        };
    }

    /// <summary>
    /// Builds one related-layer row; the VIP badge appears only when the user lacks the weather
    /// layers feature and the placement may be advertised.
    /// </summary>
    public IListItem BuildRelatedLayer(WeatherLayerType type, string description)
    {
        // Computed on every call, yet the same for all rows built in one Prepare. The feature
        // check and the advertisable check are read at build time, so rows keep their badge state
        // until Prepare runs again, even if membership changes while this screen is open. The same
        // placement value is passed to the upgrade flow in Action.
        var showVipBagde = !_membershipLevelService.IsEnabled(Feature.WeatherLayers)
                           && _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapWeatherLayers);

        // Id holds the layer type that ShowRelatedWeatherLayerDetails reads back on tap. Every row
        // starts unselected. The tag text and play icon are set or cleared together from
        // IsAnimated, so a non-animated layer gets neither. The image URI is the bare image name,
        // unlike the header image, which embeds it in a remote address.
        return new WeatherLayerItemViewModel
        {
            Id = type,
            Title = type.GetName(),
            ShowVipBadge = showVipBagde,
            Subtitle = description,
            Image = new Media { MediaUri = type.GetImage(), },
            Style = SelectableItemStyle.Unselected,
            TagText = type.IsAnimated() ? "Animated" : null,
            TagImage = type.IsAnimated() ? new Media { MediaUri = "play_icon" } : null
        };
    }

    /// <summary>
    /// Related layers with a one-line reason each, in display order.
    /// </summary>
    protected virtual (WeatherLayerType type, string description)[] GetRelatedLayerTypes()
        => _parameter.WeatherLayerType switch
        {
            WeatherLayerType.WindDirection =>
            [
                (WeatherLayerType.WindSpeed, "Shows wind intensity while particles display direction. Perfect combination for complete wind analysis."),
                (WeatherLayerType.AirPressure, "Pressure gradients drive wind patterns. Essential for understanding why wind flows in specific directions."),
                (WeatherLayerType.SurfaceTemperatures, "Temperature differences create wind patterns. Combine to understand thermal wind effects on fishing conditions.")
            ],

            WeatherLayerType.WindSpeed =>
            [
                (WeatherLayerType.WindDirection, "Shows wind direction and flow patterns. Perfect combination with speed data for complete wind analysis."),
                (WeatherLayerType.WaveHeight, "Wind-driven wave formation data. Essential for understanding how wind affects water conditions and boat safety."),
                (WeatherLayerType.AirPressure, "Barometric pressure drives wind patterns. Helps predict wind changes and understand weather systems affecting fishing.")
            ],

            WeatherLayerType.WindChill =>
            [
                (WeatherLayerType.WindSpeed, "Essential companion layer - wind speed directly affects wind chill calculations and determines exposure risk levels."),
                (WeatherLayerType.SurfaceTemperatures, "The base temperature used in wind chill calculations. Compare actual vs. perceived temperatures for accurate planning."),
                (WeatherLayerType.Rain, "Snow and ice conditions that compound cold weather challenges. Critical for winter fishing safety planning.")
            ],

            WeatherLayerType.OceanCurrentsDirection =>
            [
                (WeatherLayerType.OceanCurrentsSpeed, "Shows current speed intensity while particles display direction. Perfect combination for complete current analysis."),
                (WeatherLayerType.WaveDirection, "Wave and current direction often differ. Compare both to understand complete water movement dynamics."),
                (WeatherLayerType.SeaSurfaceTemperature, "Current flow transports thermal waters. Combine to identify where warm and cold water masses are moving.")
            ],

            WeatherLayerType.OceanCurrentsSpeed =>
            [
                (WeatherLayerType.OceanCurrentsDirection, "Shows current direction while this layer displays speed. Perfect combination for complete current analysis."),
                (WeatherLayerType.SeaSurfaceTemperature, "Temperature gradients drive current formation. Essential for understanding thermal circulation and upwelling zones."),
                (WeatherLayerType.WindSpeed, "Wind generates surface currents and affects water circulation patterns. Critical for understanding wind-driven flow.")
            ],

            WeatherLayerType.AirPressure =>
            [
                (WeatherLayerType.WindSpeed, "Pressure changes drive wind patterns. Monitor both for complete weather understanding and safety planning."),
                (WeatherLayerType.Rain, "Low pressure systems often bring rain and storms. Combine to predict weather fronts and plan fishing timing around precipitation.")
            ],

            WeatherLayerType.Humidity =>
            [
                (WeatherLayerType.DewPoint, "Humidity percentage directly correlates with dew point temperature to provide complete moisture assessment."),
                (WeatherLayerType.SurfaceTemperatures, "Air temperature affects humidity's impact on comfort levels and determines the air's moisture-holding capacity."),
                (WeatherLayerType.CloudCoverage, "High humidity often leads to cloud formation and affects visibility for fishing navigation and safety.")
            ],

            WeatherLayerType.WaveDirection =>
            [
                (WeatherLayerType.WindSpeed, "Understand how wind generates waves and creates choppy conditions that affect fishing success."),
                (WeatherLayerType.OceanCurrentsSpeed, "Combine with currents to see how water movement and wave action work together to concentrate marine life."),
                (WeatherLayerType.WaveHeight, "Shows wave intensity while particles show direction. Perfect combination for understanding complete wave conditions.")
            ],

            WeatherLayerType.SnowDepth =>
            [
                (WeatherLayerType.Rain, "Shows ongoing snowfall that adds to existing snow depth. Essential for tracking accumulation in real-time."),
                (WeatherLayerType.SurfaceTemperatures, "Air temperature determines snow persistence and melting rates. Critical for understanding snow conditions over time."),
                (WeatherLayerType.WindChill, "Wind chill affects snow conditions and angler safety in snowy environments. Essential for winter fishing planning.")
            ],

            WeatherLayerType.Rain =>
            [
                (WeatherLayerType.Radar, "See real-time precipitation movement and storm tracking for immediate weather awareness and safety planning."),
                (WeatherLayerType.WindSpeed, "Understand how wind drives precipitation and creates storm intensity that affects fishing conditions."),
                (WeatherLayerType.SurfaceTemperatures, "Determine precipitation type (rain vs snow) and understand temperature effects on fish activity during weather events.")
            ],

            WeatherLayerType.UVIndex =>
            [
                (WeatherLayerType.CloudCoverage, "Understand how cloud coverage reduces UV exposure but doesn't eliminate it completely for fishing safety."),
                (WeatherLayerType.WindSpeed, "Monitor wind conditions that affect perceived temperature and sun protection effectiveness during fishing."),
                (WeatherLayerType.SurfaceTemperatures, "Combine with air temperature to understand heat index and total comfort levels during outdoor fishing.")
            ],

            WeatherLayerType.CloudCoverage =>
            [
                (WeatherLayerType.UVIndex, "Understand how cloud coverage reduces UV exposure but doesn't eliminate it completely for fishing safety planning."),
                (WeatherLayerType.Rain, "Thick cloud cover often indicates potential precipitation and changing weather conditions affecting fishing."),
                (WeatherLayerType.SurfaceTemperatures, "Cloud cover affects air and water temperature by blocking solar heating and insulating during cooling periods.")
            ],

            WeatherLayerType.SurfaceTemperatures =>
            [
                (WeatherLayerType.SeaSurfaceTemperature, "Compare air and water temperatures to understand thermal dynamics affecting fish metabolism and feeding activity."),
                (WeatherLayerType.WindChill, "Understand how temperature and wind combine to affect perceived conditions and safety planning for cold weather fishing."),
                (WeatherLayerType.DewPoint, "Dew point indicates moisture content and comfort levels. Critical for understanding condensation and fog formation affecting visibility.")
            ],

            WeatherLayerType.Radar =>
            [
                 (WeatherLayerType.Lightning, "Critical safety layer showing electrical activity. Lightning often accompanies heavy precipitation shown on radar."),
                 (WeatherLayerType.WindSpeed, "Precipitation systems bring wind changes. Combine with radar to understand complete storm impacts on fishing conditions"),
                 (WeatherLayerType.AirPressure, "Barometric pressure systems drive precipitation patterns. Essential for predicting storm development and movement.")
            ],

            WeatherLayerType.SeaSurfaceTemperature =>
            [
                (WeatherLayerType.OceanCurrentsSpeed, "Currents transport warm and cold water masses. Combine to find thermal breaks and upwelling zones that concentrate fish."),
                (WeatherLayerType.OceanCurrentsDirection, "Shows where thermal waters are moving. Essential for predicting how temperature boundaries shift over time."),
                (WeatherLayerType.SurfaceTemperatures, "Compare air and water temperatures to understand thermal dynamics affecting fish metabolism and feeding activity.")
            ],

            WeatherLayerType.SatelliteVisible =>
            [
                (WeatherLayerType.CloudCoverage, "Quantified cloud coverage data that complements the visual cloud patterns seen in satellite imagery."),
                (WeatherLayerType.Radar, "Precipitation data that shows what's happening inside the cloud systems visible on satellite imagery."),
                (WeatherLayerType.AirPressure, "Pressure systems drive the cloud formations and weather patterns visible in satellite imagery.")
            ],

            WeatherLayerType.DewPoint =>
            [
                (WeatherLayerType.SurfaceTemperatures, "Compare air temperature with dew point to understand relative humidity and condensation potential."),
                (WeatherLayerType.CloudCoverage, "Cloud formation often occurs when air temperature approaches dew point, creating fog and reduced visibility."),
                (WeatherLayerType.Humidity, "Humidity percentage data that directly correlates with dew point measurements for complete moisture assessment.")
            ],

            WeatherLayerType.SwellDirection =>
            [
                (WeatherLayerType.WaveDirection, "Compare local wind-driven wave direction with distant swell direction to understand complete wave dynamics."),
                (WeatherLayerType.WindSpeed, "Wind creates local waves that interact with swells. Essential for understanding mixed wave conditions."),
                (WeatherLayerType.OceanCurrentsDirection, "Current direction affects how swells propagate and interact with coastlines and underwater structure.")
            ],

            WeatherLayerType.WindGusts =>
            [
                (WeatherLayerType.WindDirection, "Gust direction determines which areas receive protection or exposure. Essential for positioning and shelter planning."),
                (WeatherLayerType.WindSpeed, "Shows sustained wind speeds while gusts reveal dangerous peaks. Compare both to understand complete wind safety picture."),
                (WeatherLayerType.Radar, "Storm systems often produce dangerous wind gusts. Monitor precipitation for complete storm threat assessment.")
            ],

            WeatherLayerType.Lightning =>
            [
                (WeatherLayerType.AirPressure, "Track pressure systems that generate severe weather"),
                (WeatherLayerType.WindSpeed, "Monitor severe winds associated with thunderstorms"),
                (WeatherLayerType.Radar, "See precipitation intensity and storm movement patterns")
            ],

            WeatherLayerType.Visibility =>
            [
                (WeatherLayerType.WindSpeed, "Light winds can trap fog while strong winds help clear visibility by dispersing moisture"),
                (WeatherLayerType.Humidity, "High humidity levels combine with temperature to create fog, mist, and reduced visibility conditions"),
                (WeatherLayerType.DewPoint, "When air temperature approaches dew point, fog formation becomes likely reducing visibility")
            ],

            WeatherLayerType.WaveHeight =>
            [
                (WeatherLayerType.WindSpeed, "Wind generates waves. Stronger winds create larger waves with shorter periods"),
                (WeatherLayerType.WavePeriods, "Time between wave crests. Longer periods indicate mature swells from distant storms"),
                (WeatherLayerType.WaveDirection, "Shows wave approach angle. Critical for understanding how waves interact with shorelines and structure")
            ],

            WeatherLayerType.WavePeriods =>
            [
                (WeatherLayerType.WaveHeight, "Period and height together determine wave energy and steepness, critical for safety assessment"),
                (WeatherLayerType.WaveDirection, "Shows where waves are coming from, combine with period to understand swell vs wind wave dominance"),
                (WeatherLayerType.WindSpeed, "Local wind creates short period waves while distant storms generate long period swells")
            ],

            WeatherLayerType.SwellHeight =>
            [
                (WeatherLayerType.WindSpeed, "Compare local wind conditions with swell to distinguish wind waves from distant swell systems"),
                (WeatherLayerType.SwellPeriods, "Time between swell crests, longer periods indicate more mature and organized swell systems"),
                (WeatherLayerType.SwellDirection, "Shows the compass direction swells are traveling from, helps identify distant storm origins")
            ],

            WeatherLayerType.SwellPeriods =>
            [
                (WeatherLayerType.WindSpeed, "Compare local wind with swell periods to identify pure swell conditions vs mixed wind and swell seas"),
                (WeatherLayerType.SwellHeight, "Period and height together determine swell power and quality, essential for understanding sea conditions"),
                (WeatherLayerType.SwellDirection, "Shows swell approach angle, combine with period to track distant storm systems and their maturity")
            ]
        };

    /// <summary>
    /// Opens details for a related layer and, if the user adds a layer there, closes this screen
    /// too and passes that layer up, so a chain of detail screens collapses back to the caller.
    /// </summary>
    private Task ShowRelatedWeatherLayerDetails(IListItem item)
        => ExecuteProtected(async () =>
        {
            // Items that are not weather layer items are ignored.
            if ((item as WeatherLayerItemViewModel)?.Id is not { } type)
                return;

            // Only the type and map settings are passed on, so the nested screen falls back to the
            // type's own name and description.
            var parameter = new Parameters
            {
                WeatherLayerType = type,
                MapDataSettings = _parameter.MapDataSettings,
            };

            // Awaits the nested screen's Result. A null result, or one whose TypeAdded is null,
            // skips the close and leaves this screen open. The nested screen opens its own related
            // layers the same way, so one added type can travel up through several screens, each
            // closing in turn.
            if ((await CoreServices.NavigationService.Navigate<
                    WeatherLayerDetailsViewModel,
                    Parameters,
                    Result>(parameter))?.TypeAdded is { } typeAdded)
            {
                // Forwards the nested screen's type, not this screen's own, so every screen in the
                // chain hands its caller the layer that was actually added.
                await NavigationService.Close(this, new Result
                {
                    TypeAdded = typeAdded
                });
            }
        });

    /// <summary>
    /// Cancels a still pending close result so whoever awaits this screen is not left waiting after
    /// the view is gone, then runs the base teardown.
    /// </summary>
    public override void ViewDestroy(bool viewFinishing = true)
    {
        // base.ViewDestroy sits in the same protected block after the cancellation step, so
        // cancellation happens before the base teardown runs.
        base.ExecuteProtected(() =>
        {
            // Only a finishing view cancels. When viewFinishing is false the completion source is
            // left pending, so a caller awaiting this screen keeps waiting for a later Close.
            if (viewFinishing && CloseCompletionSource.IsInProgress())
            {
                // TrySetCanceled leaves an already completed source unchanged, so a Result set by
                // Close before this point is kept.
                CloseCompletionSource?.TrySetCanceled();
            }
            
            base.ViewDestroy(viewFinishing);
        });
    }

    /// <summary>
    /// Closes with the layer as the result when the feature is available; otherwise shows the
    /// upgrade flow first.
    /// </summary>
    private Task Action()
        => ExecuteProtected(async () =>
        {
            // The gate is the WeatherLayers feature, not the VIP membership type that ActionText
            // reads. It is checked at tap time, not when the screen was prepared.
            if (_membershipLevelService.IsEnabled(Feature.WeatherLayers) == false)
            {
                // Awaited so the re-check below sees the membership state once the upgrade flow
                // has returned. It uses the same feature and placement values as the badge check
                // in BuildRelatedLayer.
                await _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.WeatherLayers, MembershipDiscoveryPlacements.VipMapWeatherLayers);

                // Checked again after the upgrade flow returns, because the user may have bought
                // the membership there; if not, the screen stays open and returns no result.
                if (_membershipLevelService.IsEnabled(Feature.WeatherLayers) == false)
                    return;
            }
            
            // Reports this screen's own layer type; a parent details screen that opened this one
            // passes it further up.
            await NavigationService.Close(this, new Result
            {
                TypeAdded = _parameter.WeatherLayerType,
            });
        });

    /// <summary>
    /// Only the parameters are saved; every displayed value is rebuilt from them on restore.
    /// </summary>
    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        // The base state is written first, then this screen's parameters go in as JSON under
        // BundleKey through the core JSON service.
        base.SaveStateToBundle(bundle);

        // MapDataSettings travels inside the serialized Parameters, so it must survive a JSON
        // round trip for ShowAction and nested screens to behave the same after restore.
        bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameter);
    }

    /// <summary>
    /// Restoring re-runs Prepare, because all display properties are derived from the parameters
    /// and are not saved themselves.
    /// </summary>
    protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
    {
        // Keys other than BundleKey fall through with no effect.
        if (bundleKey == BundleKey)
        {
            // Assigned here and again at the start of Prepare with the same object, so both
            // assignments agree.
            _parameter = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);

            // Rebuilds every display property instead of restoring saved values, so the legend
            // uses the current unit preferences and the related rows use the current membership
            // state.
            Prepare(_parameter);
        }
    }

    /// <summary>
    /// Serialized to JSON for state restore, so properties must stay serializable.
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// Selects every text table, the scale, the range and the update interval; a value that a
        /// throwing table does not list stops Prepare with an exception.
        /// </summary>
        public WeatherLayerType WeatherLayerType { get; set; }
        /// <summary>
        /// Optional. When set it replaces the default name for ViewName only; the scale title and
        /// the related rows still use GetName.
        /// </summary>
        public string WeatherLayerName { get; set; }
        /// <summary>
        /// Optional. When set it replaces only LayerDetails; the how-to text, tips and related
        /// layers still come from the type.
        /// </summary>
        public string WeatherLayerDescription { get; set; }
        /// <summary>
        /// Handed unchanged to nested related-layer screens. When it is null, ShowAction is false
        /// on this screen and on each nested one.
        /// </summary>
        public MapDataSettings MapDataSettings { get; set; }
    }

    /// <summary>
    /// Returned through NavigationService.Close by Action and by ShowRelatedWeatherLayerDetails,
    /// each of which sets only TypeAdded.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Null means the screen closed without adding a layer.
        /// </summary>
        public WeatherLayerType? TypeAdded { get; set; }
    }
}
