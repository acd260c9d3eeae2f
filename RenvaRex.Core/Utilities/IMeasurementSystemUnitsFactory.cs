/*
 * Builds MeasurementSystemUnits either from a RegionInfo or from a MeasurementSystem value.
 */
using System.Globalization;
using RenvaRex.Core.Utilities.Location;

namespace RenvaRex.Core.Utilities;

public interface IMeasurementSystemUnitsFactory
{
	MeasurementSystemUnits Create(RegionInfo regionInfo);

	MeasurementSystemUnits Create(MeasurementSystem measurementSystem);
}
