/*
 * Stores the user's chosen unit or format for each kind of measure, and builds the default set for
 * a measurement system. For picks one enum value per preference and wraps it with Item, so each
 * default carries both the value and the text shown for it.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Models.Profile;

/// <summary>
/// The user's display preferences as stored on the device.
/// </summary>
public class PreferencesModel : IPreferencesModel
{
    /// <summary>
    /// The interface exposes most of these as read-only. The setters here let For's initializer and
    /// other code fill them.
    /// </summary>
    public IdDescription<AirPressureUnit> AirPressureUnit { get; set; }
    public IdDescription<CoordinateUnit> CoordinateUnit { get; set; }
    public IdDescription<DepthUnit> DepthUnit { get; set; }
    public IdDescription<DistanceUnit> DistanceUnit { get; set; }
    public IdDescription<LengthUnit> LengthUnit { get; set; }
    public IdDescription<SpeedUnit> SpeedUnit { get; set; }
    public IdDescription<TemperatureUnit> TemperatureUnit { get; set; }
    public IdDescription<WaterCurrentUnit> WaterCurrentUnit { get; set; }
    public IdDescription<WeightUnit> WeightUnit { get; set; }
    public IdDescription<DateFormat> DateFormat { get; set; }
    public IdDescription<TimeFormat> TimeFormat { get; set; }
    public IdDescription<VideoAutoplay> VideoAutoplay { get; set; }
    public IdDescription<VideoSound> VideoSoundOnFeed { get; set; }

    /// <summary>
    /// The units and formats usual in the measurement system (USA: feet, miles, pounds,
    /// Fahrenheit, month first, 12-hour clock; Metric: meters, kilometers, kilograms, Celsius, day
    /// first, 24-hour clock), decimal-degree coordinates, autoplay on Wi-Fi only and no sound.
    /// </summary>
    public static PreferencesModel For(MeasurementSystem measurementSystem)
    {
        // Only MeasurementSystem.Metric gets the metric set; any other value gets the USA set.
        // Coordinates, autoplay and sound do not depend on this flag.
        var usa = measurementSystem != MeasurementSystem.Metric;
        return new PreferencesModel
        {
            AirPressureUnit = Item(usa ? Utilities.AirPressureUnit.InchOfHG : Utilities.AirPressureUnit.Hectopascal),
            CoordinateUnit = Item(Utilities.CoordinateUnit.DD),
            DepthUnit = Item(usa ? Utilities.DepthUnit.Feet : Utilities.DepthUnit.Meters),
            DistanceUnit = Item(usa ? Utilities.DistanceUnit.Miles : Utilities.DistanceUnit.Kilometers),
            LengthUnit = Item(usa ? Utilities.LengthUnit.Inches : Utilities.LengthUnit.MetersCentimeter),
            SpeedUnit = Item(usa ? Utilities.SpeedUnit.MilesPerHour : Utilities.SpeedUnit.KilometersPerHour),
            TemperatureUnit = Item(usa ? Utilities.TemperatureUnit.Fahrenheit : Utilities.TemperatureUnit.Celsius),
            WaterCurrentUnit = Item(usa ? Utilities.WaterCurrentUnit.MPH : Utilities.WaterCurrentUnit.KilometersPerHour),
            WeightUnit = Item(usa ? Utilities.WeightUnit.Pounds : Utilities.WeightUnit.Kilograms),
            DateFormat = Item(usa ? Utilities.DateFormat.MMDDYY : Utilities.DateFormat.DDMMYY),
            TimeFormat = Item(usa ? Utilities.TimeFormat.AMPM : Utilities.TimeFormat.TwentyFourHour),
            VideoAutoplay = Item(Utilities.VideoAutoplay.OnWifi),
            VideoSoundOnFeed = Item(Utilities.VideoSound.Off),
        };
    }

    /// <summary>
    /// Description is whatever GetEnumDisplay returns for the value, and the struct, Enum
    /// constraint admits only enum types. For example, Item(Utilities.WeightUnit.Pounds) gives an
    /// IdDescription&lt;WeightUnit&gt; whose Id is Pounds.
    /// </summary>
    private static IdDescription<T> Item<T>(T value) where T : struct, Enum
        => new IdDescription<T> { Id = value, Description = value.GetEnumDisplay() };
}
