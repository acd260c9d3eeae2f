using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// The marker showing the user's position and heading on a map.
    /// </summary>
    public interface IMyLocationMarker
    {
        Coordinate Coordinates { get; set; }
        Heading Heading { get; set; }
        /// <summary>
        /// Rotation of the marker image in degrees.
        /// </summary>
        float Rotation { get; set; }
        /// <summary>
        /// Whether the marker is inside the visible region.
        /// </summary>
        bool IsVisible { get; }
        /// <summary>
        /// Turns the marker to the heading relative to the camera bearing.
        /// </summary>
        void ChangeMarkerRotationIfNeed();
    }
}
