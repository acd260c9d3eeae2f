using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Models.Profile;

/// <summary>
/// The user's display preferences: the unit each kind of measure is shown in, date and time
/// formats, and video playback.
/// </summary>
public interface IPreferencesModel
{
    IdDescription<AirPressureUnit> AirPressureUnit { get; }
    IdDescription<CoordinateUnit> CoordinateUnit { get; }
    IdDescription<DepthUnit> DepthUnit { get; }
    IdDescription<DistanceUnit> DistanceUnit { get; }
    IdDescription<LengthUnit> LengthUnit { get; }
    IdDescription<SpeedUnit> SpeedUnit { get; }
    IdDescription<TemperatureUnit> TemperatureUnit { get; }
    IdDescription<WaterCurrentUnit> WaterCurrentUnit { get; }
    IdDescription<WeightUnit> WeightUnit { get; }
    IdDescription<DateFormat> DateFormat { get; }
    IdDescription<TimeFormat> TimeFormat { get; }
    IdDescription<VideoAutoplay> VideoAutoplay { get; set; }
    IdDescription<VideoSound> VideoSoundOnFeed { get; set; }
}
