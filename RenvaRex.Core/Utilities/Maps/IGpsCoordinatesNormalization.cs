/*
 * Returns a normalized Coordinate and exposes a settable AlphaConstant.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Maps
{
    public interface IGpsCoordinatesNormalization
    {
        double AlphaConstant { get; set; }

        Coordinate GetNormalizedCoordinate(Coordinate coordinate);
    }
}
