/*
 * Identifies the rows of a preferences screen, from units and formats to profile fields;
 * Measurement is the default value.
 */
namespace RenvaRex.Core.ViewModels.MyProfile;

public enum PreferencesItemId
{
    Measurement,
    Length,
    Weight,
    Speed,
    AirPressure,
    Distance,
    Gps,
    WaterCurrent,
    Depth,
    DateFormat,
    TimeFormat,
    Temperature,
    Hometown,
    Birthdate,
    SkillLevel,
    Gender,
    ExactLocationCatches
}
