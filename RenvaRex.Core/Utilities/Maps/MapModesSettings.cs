using System.Collections.Generic;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Maps
{
    public class MapModesSettings
    {
        public MapMode ActiveMapMode { get; set; }

        /// <summary>
        /// Return the MapModes includes builtIn and identity defined MapModes
        /// </summary>
        public IEnumerable<MapMode> MapModes { get; set; } = new List<MapMode>();
    }
}
