using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// Names of the map pin images for entity types.
    /// </summary>
    public interface IMarkerHelper
    {
        /// <summary>
        /// The image bundle name of the unselected pin for the type.
        /// </summary>
        string GetUnselectedImageName(EntityType entityType);
    }
}
