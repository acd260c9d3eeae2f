using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// Where the camera settled: the visible region and the zoom.
    /// </summary>
    public class MapMovement
    {
        public MapRegion MapRegion { get; set; }
        public float Zoom { get; set; }
    }
}
