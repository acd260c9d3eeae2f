/*
 * Wraps an Android Maps tile overlay as a platform-neutral map layer, tagging it with a layer type
 * and passing visibility and removal straight to the overlay.
 */
using Android.Gms.Maps.Model;

using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Maps;

namespace RenvaRex.Droid.Utilities.Maps
{
    public class MapLayer : IMapLayer
    {
        TileOverlay _layer;

        public object LayerObject => _layer;

        /// <summary>
        /// Set only at construction.
        /// </summary>
        public MapLayerType LayerType { get; private set; }

        public bool Visible
        {
            get => _layer.Visible;
            set => _layer.Visible = value;
        }

        public MapLayer(TileOverlay layer, MapLayerType layerType)
        {
            _layer = layer;
            LayerType = layerType;
        }

        public void Remove()
        {
            _layer.Remove();
        }
    }
}
