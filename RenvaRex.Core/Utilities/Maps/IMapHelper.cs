using System.Drawing;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// Map colours and the query string that describes a map region and its pin settings to the
    /// discover API.
    /// </summary>
    public interface IMapHelper
    {
        Color GetEntityTypeColor(EntityType entityType);

        /// <summary>
        /// Query arguments joined with '&amp;', without a leading '?'; targetLocation may be null.
        /// </summary>
        string GetSettingsQueryString(MapRegion mapRegion, Coordinate targetLocation, MapDataSettings mapDataSettings);
    }
}
