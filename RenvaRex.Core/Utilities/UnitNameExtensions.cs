/*
 * Every method maps a unit value to a fixed label with a switch expression, with no lookup or
 * state, except the full distance name, which goes through the enum's localized display text. Each
 * switch ends in a discard arm, so its fallback label is also what any value not listed yields,
 * including an integer cast to the enum that matches no named member.
 */
namespace RenvaRex.Core.Utilities;

/// <summary>
/// Short names of the measurement units, as shown after a value and in the unit picker column.
/// </summary>
public static class UnitNameExtensions
{
    /// <summary>
    /// Pascal, Bar and InchOfHG get their own labels; every other value, named or not, shows as
    /// "mbar".
    /// </summary>
    public static string ToAirPressureName(this AirPressureUnit unit) => unit switch
    {
        AirPressureUnit.Pascal => "Pa",
        AirPressureUnit.Bar => "bar",
        AirPressureUnit.InchOfHG => "inHg",
        _ => "mbar"
    };

    public static string ToDepthName(this DepthUnit unit) => unit switch
    {
        DepthUnit.Feet => "ft",
        DepthUnit.Fathom => "fathoms",
        _ => "m"
    };

    public static string ToDistanceName(this DistanceUnit unit) => unit switch
    {
        DistanceUnit.Miles => "mi",
        DistanceUnit.NauticalMiles => "nm",
        _ => "km"
    };

    /// <summary>
    /// The unit's full localized name, e.g. "Miles", from its display key.
    /// </summary>
    public static string ToDistanceFullName(this DistanceUnit unit) => unit.GetEnumDisplayLocalized();

    /// <summary>
    /// The two compound units read as two labels joined by a space, "ft in" and "m cm"; any value
    /// other than the three listed gives "ft".
    /// </summary>
    public static string ToLengthName(this LengthUnit unit) => unit switch
    {
        LengthUnit.FeetInches => "ft in",
        LengthUnit.MetersCentimeter => "m cm",
        LengthUnit.Inches => "in",
        _ => "ft"
    };

    public static string ToSpeedName(this SpeedUnit unit) => unit switch
    {
        SpeedUnit.MilesPerHour => "mph",
        SpeedUnit.KilometersPerHour => "km/h",
        SpeedUnit.Knots => "kn",
        SpeedUnit.FeetPerSecond => "ft/s",
        _ => "m/s"
    };

    /// <summary>
    /// Only Fahrenheit gives "°F"; every other value, undefined ones included, shows "°C".
    /// </summary>
    public static string ToTemperatureName(this TemperatureUnit unit) => unit == TemperatureUnit.Fahrenheit ? "°F" : "°C";

    public static string ToWaterCurrentName(this WaterCurrentUnit unit) => unit switch
    {
        WaterCurrentUnit.MPH => "mph",
        WaterCurrentUnit.Knots => "kn",
        WaterCurrentUnit.MetersPerSecond => "m/s",
        _ => "km/h"
    };

    public static string ToWeightName(this WeightUnit unit) => unit switch
    {
        WeightUnit.PoundsOunces => "lb oz",
        WeightUnit.Kilograms => "kg",
        _ => "lb"
    };
}
