namespace RenvaRex.Core.Utilities.Location;

/// <summary>
/// The default units of a measurement system or region, made by IMeasurementSystemUnitsFactory.
/// </summary>
public class MeasurementSystemUnits
{
}
