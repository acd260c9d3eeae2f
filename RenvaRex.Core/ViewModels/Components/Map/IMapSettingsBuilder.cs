/*
 * Asynchronously combines data settings, zoom settings and an optional default pin zoom level into
 * map settings.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Components.Map;

public interface IMapSettingsBuilder
{
    Task<MapSettings> Build(
        MapDataSettings dataSettings,
        ZoomSettings zoomSettings,
        int? defaultPinZoomLevel);
}
