/*
 * Maps an entity type to the resource name of its listing icon, and gives one fixed name for the
 * selected state.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

/// <summary>
/// Listing icons by kind of entity; subtypes (an access point kind, a waypoint kind...) take the
/// icon of their parent type.
/// </summary>
public class MapIconsHelper : IMapIconsHelper
{
    /// <summary>
    /// A null parent means the type is matched as itself. PhotoPost and PostShare share one icon,
    /// and unlisted types get the generic location icon.
    /// </summary>
    public string GetListingImageName(EntityType entityType) => (entityType.GetParentType() ?? entityType) switch
    {
        EntityType.BodyOfWater => "listing_icon_body_of_water",
        EntityType.FishSpecies => "listing_icon_fish_species",
        EntityType.User => "listing_icon_angler",
        EntityType.Catch => "listing_icon_catch",
        EntityType.Location => "listing_icon_fishing_spot",
        EntityType.Report => "listing_icon_report",
        EntityType.PhotoPost or EntityType.PostShare => "listing_icon_post",
        EntityType.Buoy => "listing_icon_buoy",
        EntityType.Gauge => "listing_icon_gauge",
        EntityType.AccessPoint => "listing_icon_access_point",
        EntityType.UnderwaterStructure => "listing_icon_underwater_structure",
        EntityType.Waypoint => "listing_icon_waypoint",
        _ => "listing_icon_location"
    };

    /// <summary>
    /// The same name whatever the entity type.
    /// </summary>
    public string GetListingSelectedImageName() => "listing_icon_selected";
}
