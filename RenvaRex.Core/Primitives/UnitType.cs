namespace RenvaRex.Core.Primitives;

/// <summary>
/// Unit of the raw values on a weather scale, which decides how a legend label is written.
/// </summary>
public enum UnitType
{
    RawNumber,
    Percentage,
    Meters,
    Seconds,
    Celsius,
    MbarPressure,
    MetersPerSecond,
    NormalizedDegrees,
    MillimetersPerSecond,
    dBZ
}
