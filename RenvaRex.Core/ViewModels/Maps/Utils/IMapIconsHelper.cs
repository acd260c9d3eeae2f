/*
 * Gives listing image names by entity type and a selected image name.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IMapIconsHelper
{
    string GetListingImageName(EntityType entityType);
    string GetListingSelectedImageName();
}
