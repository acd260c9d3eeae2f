using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// One colour per kind of pin (each post type, access points, underwater structures,
    /// waypoints), and the discover query: the region box, the optional target location, the pin
    /// types by kind, the water type and species filters and the own-posts flag. Numbers are
    /// written with the invariant culture.
    /// </summary>
    public class MapHelper : IMapHelper
    {
        private static readonly Color CatchColor = Color.FromRgb(0x1E, 0x88, 0xE5);
        private static readonly Color FishingSpotColor = Color.FromRgb(0x43, 0xA0, 0x47);
        private static readonly Color ReportColor = Color.FromRgb(0xFB, 0x8C, 0x00);
        private static readonly Color PhotoPostColor = Color.FromRgb(0x8E, 0x24, 0xAA);
        private static readonly Color AccessPointColor = Color.FromRgb(0x00, 0x89, 0x7B);
        private static readonly Color UnderwaterStructureColor = Color.FromRgb(0x6D, 0x4C, 0x41);
        private static readonly Color WaypointColor = Color.FromRgb(0xE5, 0x39, 0x35);
        private static readonly Color OtherColor = Color.FromRgb(0x75, 0x75, 0x75);

        /// <summary>
        /// The platform helpers are made with the unit conversion and the preferences; the colours
        /// and the discover query need neither.
        /// </summary>
        public MapHelper(IUnitConversionFactory unitConversionFactory, IPreferences preferences)
        {
        }

        /// <summary>
        /// The zoom level of the map tiles for a camera zoom: the same value, unless the platform's
        /// tiles need another.
        /// </summary>
        public virtual float CameraZoomToTilesZoom(float zoom)
        {
            return zoom;
        }

        public Color GetEntityTypeColor(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Catch:
                    return CatchColor;
                case EntityType.Location:
                    return FishingSpotColor;
                case EntityType.Report:
                    return ReportColor;
                case EntityType.PhotoPost:
                    return PhotoPostColor;
            }

            if (entityType.IsAccessPoint())
                return AccessPointColor;

            if (entityType.IsUnderWaterStructure())
                return UnderwaterStructureColor;

            if (entityType.IsWaypoint())
                return WaypointColor;

            return OtherColor;
        }

        public string GetSettingsQueryString(MapRegion mapRegion, Coordinate targetLocation, MapDataSettings mapDataSettings)
        {
            var arguments = new List<string>();

            if (mapRegion != null)
                arguments.Add(mapRegion.ToBoxQueryString());

            if (targetLocation != null)
            {
                arguments.Add($"TargetLat={targetLocation.Latitude.ToString(CultureInfo.InvariantCulture)}");
                arguments.Add($"TargetLng={targetLocation.Longitude.ToString(CultureInfo.InvariantCulture)}");
            }

            if (mapDataSettings != null)
            {
                var pins = mapDataSettings.Pins ?? new List<EntityType>();
                arguments.AddRange(pins.Where(p => p.IsPost()).Select(p => $"PostTypes={(int)p}"));
                arguments.AddRange(pins.Where(p => p.IsAccessPoint()).Select(p => $"AccessPointTypes={(int)p}"));
                arguments.AddRange(pins.Where(p => p.IsUnderWaterStructure()).Select(p => $"UnderwaterStructureTypes={(int)p}"));
                arguments.AddRange(pins.Where(p => p.IsWaypoint()).Select(p => $"WaypointTypes={(int)p}"));
                arguments.AddRange((mapDataSettings.WaterTypes ?? new List<WaterType>()).Select(w => $"WaterTypes={(int)w}"));
                arguments.AddRange((mapDataSettings.FishSpecies ?? new List<Models.Common.IdDescription<string>>())
                    .Where(f => !string.IsNullOrEmpty(f?.Id))
                    .Select(f => $"FishSpecies={System.Uri.EscapeDataString(f.Id)}"));

                if (mapDataSettings.MyPostsOnly)
                    arguments.Add("MyPostsOnly=true");
            }

            return string.Join("&", arguments);
        }
    }
}
