using System.Reflection;
using RenvaRex.Core.Attributes;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Weather;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Models.Gear;

/// <summary>
/// Writes a weather service answer into a catch: sun and moon times, moon phase, the hourly
/// forecast and, from the answer's own weather entry, the conditions at the catch. Values that
/// the answer lacks, or that fall in no band of the catch's option lists, leave the catch field
/// as it was.
/// </summary>
public class WeatherAdapter
{
    private readonly Catch _catch;

    public WeatherAdapter(Catch post)
    {
        _catch = post;
    }

    public void Adapt(WeatherResponse response)
    {
        if (response == null)
            return;

        _catch.Sunrise = response.Sunrise ?? _catch.Sunrise;
        _catch.Sunset = response.Sunset ?? _catch.Sunset;
        _catch.Moonrise = response.Moonrise ?? _catch.Moonrise;
        _catch.Moonset = response.Moonset ?? _catch.Moonset;
        _catch.MoonPhase = ToFloatOption<MoonPhase>(response.MoonPhase) ?? _catch.MoonPhase;
        _catch.Forecast = response.Hourly ?? _catch.Forecast;

        var weather = response.Weather;
        if (weather == null)
            return;

        _catch.AirTemperature = weather.Temperature;
        _catch.AirPressure = weather.Pressure;
        _catch.Humidity = weather.Humidity;
        _catch.DewPoint = weather.DewPoint;
        _catch.HeatIndex = weather.HeatIndex;
        _catch.WindChill = weather.WindChill;
        // The service reports visibility in kilometres; the catch stores meters.
        _catch.Visibility = weather.Visibility * 1000d;
        _catch.WaterTemperature = weather.WaterTemperature ?? _catch.WaterTemperature;
        _catch.CloudCover = ToIntOption<CloudCover>(weather.CloudCover) ?? _catch.CloudCover;
        _catch.Precipitation = ToFloatOption<Precipitation>(weather.Precipitation) ?? _catch.Precipitation;
        _catch.WindSpeed = ToIntOption<WindSpeed>(weather.WindSpeed) ?? _catch.WindSpeed;
        _catch.WindDirection = ToIntOption<WindDir>(weather.WindDirection) ?? _catch.WindDirection;
        // Weather conditions are matched by their service code, not by a range.
        if (Enum.IsDefined(typeof(WeatherCondition), weather.WeatherCode))
        {
            var condition = (WeatherCondition)weather.WeatherCode;
            _catch.WeatherCondition = new IdDescription<int> { Id = weather.WeatherCode, Description = condition.GetEnumDisplayLocalized() };
        }
    }

    /// <summary>
    /// Int options keep the member's value as their id.
    /// </summary>
    private static IdDescription<int> ToIntOption<TEnum>(float value) where TEnum : struct, Enum
    {
        var match = FindInRange<TEnum>(value);
        return match == null
            ? null
            : new IdDescription<int> { Id = Convert.ToInt32(match.Value.Member), Description = match.Value.Member.GetEnumDisplayLocalized() };
    }

    /// <summary>
    /// Float options keep the band's Min as their id, as the option pickers store them.
    /// </summary>
    private static IdDescription<float> ToFloatOption<TEnum>(float value) where TEnum : struct, Enum
    {
        var match = FindInRange<TEnum>(value);
        return match == null
            ? null
            : new IdDescription<float> { Id = match.Value.Range.Min, Description = match.Value.Member.GetEnumDisplayLocalized() };
    }

    /// <summary>
    /// Bands are half open (Min included, Max excluded); a band whose Min equals its Max holds only
    /// that value.
    /// </summary>
    private static (Enum Member, EnumRangeAttribute Range)? FindInRange<TEnum>(float value) where TEnum : struct, Enum
    {
        foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var range = field.GetCustomAttribute<EnumRangeAttribute>();
            if (range == null)
                continue;

            var inRange = range.Min == range.Max
                ? value == range.Min
                : value >= range.Min && value < range.Max;
            if (inRange)
                return ((Enum)field.GetValue(null), range);
        }

        return null;
    }
}
