/*
 * Converts between doubles and DD, DMS or DDM notation in both directions, every conversion naming
 * a LocationConverter.CoordinateType and each parse to double taking a direction string; it also
 * formats a single value, a latitude-longitude pair, a Coordinate or a Point in a chosen
 * CoordinateUnit, and parses a string into a Coordinate.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Utilities
{
	public interface ILocationConverter
	{
		FormattedCoordinate DoubleToDD(double value, LocationConverter.CoordinateType coordinateType);

		FormattedCoordinate DoubleToDDM(double value, LocationConverter.CoordinateType coordinateType);

		FormattedCoordinate DoubleToDMS(double value, LocationConverter.CoordinateType coordinateType);

		/// <summary>
		/// Takes the whole DMS text as one string, whereas the next overload takes the three parts
		/// as separate numbers.
		/// </summary>
		double DMSToDouble(string dmsCoordinate, string direction, LocationConverter.CoordinateType coordinateType);

		double DMSToDouble(double degrees, double minutes, double seconds, string direction, LocationConverter.CoordinateType coordinateType);

		double DDMToDouble(string ddmCoordinate, string direction, LocationConverter.CoordinateType coordinateType);

		double DDMToDouble(double degrees, double minutes, string direction, LocationConverter.CoordinateType coordinateType);

		double DDToDouble(double degrees, string direction, LocationConverter.CoordinateType coordinateType);

		double DDToDouble(string ddCoordinate, string direction, LocationConverter.CoordinateType coordinateType);

		string GetString(CoordinateUnit unit, LocationConverter.CoordinateType coordinateType, double value);

		string GetString(CoordinateUnit unit, double latitude, double longitude);

		string GetString(CoordinateUnit unit, Coordinate coordinate);

		string GetString(CoordinateUnit unit, Point point);

		Coordinate Parse(string str);
	}
}
