using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// The position a map is anchored to: the user's own location, or another point shown with a
    /// pin.
    /// </summary>
    public class MapRootPosition
    {
        public Coordinate Coordinates { get; set; }
        public bool IsMyCurrentLocation { get; set; }
    }
}
