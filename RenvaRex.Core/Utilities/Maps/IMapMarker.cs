    /*
     * Wraps a platform map marker object with its coordinate position and a removal method.
     */
    using RenvaRex.Core.Models;


namespace RenvaRex.Core.Utilities.Maps
{
    public interface IMapMarker
    {
        object MarkerObject { get; }
        Coordinate Position { get; }
        void Remove();
    }
}
