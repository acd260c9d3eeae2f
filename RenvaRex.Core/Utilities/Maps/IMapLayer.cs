using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// Wraps a platform tile overlay drawn for a map layer.
    /// </summary>
    public interface IMapLayer
    {
        object LayerObject { get; }
        MapLayerType LayerType { get; }
        bool Visible { get; set; }
        void Remove();
    }
}
