/*
 * Two parallel lookups cover the same entity types. One returns drawable names, which Core's
 * IMarkerHelper also receives through an explicit implementation; the other returns Android
 * resource ids. Exact enum cases are matched first, then the access-point and underwater-structure
 * groups through extension checks, and any other type yields null or 0. Cluster colors come from
 * IMapHelper.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using Android.Graphics;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    /// <summary>
    /// Maps map entity types to pin drawables and cluster colors; the drawable names are also
    /// Core's pin image names.
    /// </summary>
    public class MarkerHelper : IMarkerHelper, global::RenvaRex.Core.Utilities.Maps.IMarkerHelper
    {
        private readonly IMapHelper _mapHelper;

        public MarkerHelper(IMapHelper mapHelper)
        {
            _mapHelper = mapHelper;
        }
        
        public string GetUnselectedImageDrawableName(EntityType entityType)
        {
            // Keep this table in step with GetUnselectedImage: each name here must match the
            // resource id returned there for the same type.
            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    return "pin_bow";
                case EntityType.Buoy:
                    return "pin_buoy";
                case EntityType.Gauge:
                    return "pin_gauges";
                case EntityType.Catch:
                    return "pin_catches";
                case EntityType.Location:
                    return "pin_fishing_spot";
                case EntityType.PhotoPost:
                    return "pin_photo";
                case EntityType.Report:
                    return "pin_report";
            }

            if (entityType.IsAccessPoint())
            {
                return "pin_access_point";
            }

            if (entityType.IsUnderwaterStructure())
            {
                return "pin_underwater_structures";
            }

            // Types that match no branch have no pin name.
            return null;
        }

        string global::RenvaRex.Core.Utilities.Maps.IMarkerHelper.GetUnselectedImageName(EntityType entityType)
            => GetUnselectedImageDrawableName(entityType);

        public int GetUnselectedImage(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    return Resource.Drawable.pin_bow;
                case EntityType.Buoy:
                    return Resource.Drawable.pin_buoy;
                case EntityType.Gauge:
                    return Resource.Drawable.pin_gauges;
                case EntityType.Catch:
                    return Resource.Drawable.pin_catches;
                case EntityType.Location:
                    return Resource.Drawable.pin_fishing_spot;
                case EntityType.PhotoPost:
                    return Resource.Drawable.pin_photo;
                case EntityType.Report:
                    return Resource.Drawable.pin_report;
            }

            if (entityType.IsAccessPoint())
            {
                return Resource.Drawable.pin_access_point;
            }

            if (entityType.IsUnderwaterStructure())
            {
                return Resource.Drawable.pin_underwater_structures;
            }

            // 0 is never a valid Android resource id, so it marks a type without a pin.
            return 0;
        }

        public int GetSelectedImage(EntityType entityType)
        {
            // All entity types share the same selected pin.
            return Resource.Drawable.map_center_pin;
        }

        public Color GetClusterColor(EntityType entityType)
        {
            // Location and Report clusters use the PhotoPost color. For example, Report asks
            // IMapHelper for PhotoPost's color, while Buoy asks for its own.
            var targetType = entityType == EntityType.Location || entityType == EntityType.Report 
                                 ? 
                                     EntityType.PhotoPost :
                                     entityType;

            // The IMapHelper color is converted with ToInt and wrapped as an Android Color.
            return new Color(_mapHelper.GetEntityTypeColor(targetType).ToInt());
        }
    }
}
