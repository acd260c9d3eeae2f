/*
 * Contract for looking up, per entity type, the map pin drawables, their resource names, the
 * selected pin and the cluster colors.
 */
using RenvaRex.Core.Enums;
using Android.Graphics;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public interface IMarkerHelper
    {
        string GetUnselectedImageDrawableName(EntityType entityType);
        int GetUnselectedImage(EntityType entityType);
        int GetSelectedImage(EntityType entityType);
        Color GetClusterColor(EntityType entityType);
    }
}
