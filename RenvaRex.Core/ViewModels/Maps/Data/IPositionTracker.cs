/*
 * Remembers tracked latitude/longitude positions, resets them, and yields collision-free
 * coordinates; also lists the map entity kinds.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.ViewModels.Maps.Data
{
    public interface IPositionTracker
    {
        bool IsPositionTracked(double lat, double lon);
        void TrackPosition(double lat, double lon);
        void Reset();
        Coordinate GetCollisionFreePosition(double lat, double lon);
    }
    

    public enum MapEntityType
    {
        BodyOfWater,
        Station,
        Post
    }
}
