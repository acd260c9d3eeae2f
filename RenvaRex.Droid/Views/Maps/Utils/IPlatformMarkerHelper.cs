/*
 * Gives marker image names and resource ids, per entity type when unselected and a single one when
 * selected.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public interface IPlatformMarkerHelper
    {
        string GetUnselectedImageName(EntityType entityType);

        string GetSelectedImageName();

        int GetUnselectedImageResId(EntityType entityType);

        int GetSelectedImageResId();
    }
}
