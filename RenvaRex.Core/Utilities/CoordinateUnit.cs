/*
 * Coordinate notations valued 1 to 3: DD, DMS and DDM.
 */
namespace RenvaRex.Core.Utilities
{
	public enum CoordinateUnit
	{
		DD = 1,
		DMS = 2,
		DDM = 3
	}
}
