using System.Text.RegularExpressions;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Names, routes, placeholders and groupings of entity types. Subtypes (2901-2912, 3001-3003 and
/// 3301-3339) belong to the parent whose number is the subtype's divided by 100.
/// </summary>
public static class EntityTypeExtensions
{
    private static readonly Dictionary<EntityType, (string Singular, string Plural)> Names = new()
    {
        [EntityType.BodyOfWater] = ("Body of Water", "Bodies of Water"),
        [EntityType.FishSpecies] = ("Fish Species", "Fish Species"),
        [EntityType.User] = ("Angler", "Anglers"),
        [EntityType.Catch] = ("Catch", "Catches"),
        [EntityType.Location] = ("Fishing Spot", "Fishing Spots"),
        [EntityType.Report] = ("Fishing Report", "Fishing Reports"),
        [EntityType.Comment] = ("Comment", "Comments"),
        [EntityType.Reply] = ("Reply", "Replies"),
        [EntityType.PhotoPost] = ("Post", "Posts"),
        [EntityType.PostShare] = ("Post", "Posts"),
        [EntityType.Place] = ("Place", "Places"),
        [EntityType.Group] = ("Group", "Groups"),
        [EntityType.Page] = ("Page", "Pages"),
        [EntityType.Brand] = ("Brand", "Brands"),
        [EntityType.TackleGear] = ("Tackle Gear", "Tackle Gear"),
        [EntityType.TackleGearProduct] = ("Tackle Gear", "Tackle Gear"),
        [EntityType.AccessPoint] = ("Access Point", "Access Points"),
        [EntityType.UnderwaterStructure] = ("Underwater Structure", "Underwater Structures"),
        [EntityType.Waypoint] = ("Waypoint", "Waypoints"),
        [EntityType.PadusArea] = ("Protected Area", "Protected Areas"),
    };

    private static readonly Dictionary<EntityType, string> Routes = new()
    {
        [EntityType.BodyOfWater] = "bodiesofwater",
        [EntityType.FishSpecies] = "fishspecies",
        [EntityType.Location] = "fishingspots",
        [EntityType.Report] = "fishingreports",
        [EntityType.Reply] = "replies",
        [EntityType.PhotoPost] = "posts",
        [EntityType.TackleGear] = "tacklegear",
        [EntityType.TackleGearProduct] = "tacklegear",
    };

    public static bool IsAccessPoint(this EntityType type) =>
        type == EntityType.AccessPoint || ((int)type >= 2901 && (int)type <= 2999);

    public static bool IsUnderWaterStructure(this EntityType type) =>
        type == EntityType.UnderwaterStructure || ((int)type >= 3001 && (int)type <= 3099);

    /// <summary>
    /// Same as IsUnderWaterStructure.
    /// </summary>
    public static bool IsUnderwaterStructure(this EntityType type) => type.IsUnderWaterStructure();

    public static bool IsWaypoint(this EntityType type) =>
        type == EntityType.Waypoint || ((int)type >= 3301 && (int)type <= 3399);

    /// <summary>
    /// The kinds users publish in the feed.
    /// </summary>
    public static bool IsPost(this EntityType type) =>
        type is EntityType.Catch or EntityType.Location or EntityType.Report or EntityType.PhotoPost or EntityType.PostShare;

    /// <summary>
    /// Groups and pages, whose identity images are square.
    /// </summary>
    public static bool IsCommunity(this EntityType type) => type is EntityType.Group or EntityType.Page;

    /// <summary>
    /// The parent of a subtype, null for a type that is no subtype.
    /// </summary>
    public static EntityType? GetParentType(this EntityType type) => (int)type switch
    {
        >= 2901 and <= 2999 => EntityType.AccessPoint,
        >= 3001 and <= 3099 => EntityType.UnderwaterStructure,
        >= 3301 and <= 3399 => EntityType.Waypoint,
        _ => null
    };

    /// <summary>
    /// Lower case by default ("body of water"); casetype true gives title case ("Body of Water").
    /// </summary>
    public static string Singularize(this EntityType type, bool casetype = false) =>
        ApplyCase(GetNames(type).Singular, casetype);

    /// <summary>
    /// Lower case by default ("bodies of water"); casetype true gives title case.
    /// </summary>
    public static string Pluralize(this EntityType type, bool casetype = false) =>
        ApplyCase(GetNames(type).Plural, casetype);

    /// <summary>
    /// Path segment of the type's web API resources, e.g. "catches" or "bodiesofwater". Writes
    /// and reads use the same segment, so a post that was written can be read back by id.
    /// </summary>
    public static string ToPluralRouteString(this EntityType type, bool forWrite = false)
    {
        if (Routes.TryGetValue(type, out var route))
            return route;

        return GetNames(type).Plural.Replace(" ", string.Empty).ToLowerInvariant();
    }

    /// <summary>
    /// Image shown by an empty list or a confirmation about entities of this type.
    /// </summary>
    public static string GetNoEntitiesPlaceholder(this EntityType type) => (type.GetParentType() ?? type) switch
    {
        EntityType.User => "icon_following_no_anglers",
        EntityType.FishSpecies => "placeholder_no_species",
        EntityType.Catch => "placeholder_no_catches",
        _ => "placeholder_no_" + type.ToPluralRouteString()
    };

    /// <summary>
    /// Image of a list row whose entity has no photo.
    /// </summary>
    public static string GetListItemPlaceholder(this EntityType type) => (type.GetParentType() ?? type) switch
    {
        EntityType.User => "avatar",
        EntityType.Group => "no_group_picture_small",
        EntityType.Page => "page_profile_placeholder",
        EntityType.FishSpecies => "avatar_fish_empty",
        _ => "image_location_placeholder"
    };

    /// <summary>
    /// Profile image of an identity (angler, group or page) that has none.
    /// </summary>
    public static string GetProfilePlaceholder(this EntityType type) => type switch
    {
        EntityType.Group => "no_group_picture_small",
        EntityType.Page => "page_profile_placeholder",
        _ => "avatar"
    };

    /// <summary>
    /// Pin image shown for the type in the map settings lists.
    /// </summary>
    public static string GetMapSettingsPhotoName(this EntityType type) => type switch
    {
        EntityType.BodyOfWater => "pin_bow",
        EntityType.Buoy => "pin_buoy",
        EntityType.Gauge => "pin_gauges",
        EntityType.Catch => "pin_catches",
        EntityType.Location => "pin_fishing_spot",
        EntityType.PhotoPost => "pin_photo",
        EntityType.Report => "pin_report",
        _ when type.IsAccessPoint() => "pin_access_point",
        _ when type.IsUnderWaterStructure() => "pin_underwater_structures",
        _ => "marker"
    };

    /// <summary>
    /// Blob container that media uploaded for an entity of the type go to. There is no container
    /// for the community media of places (waters, access points...), so those types throw.
    /// </summary>
    public static BlobContainers GetBlobContainer(this EntityType type) => type switch
    {
        EntityType.User => BlobContainers.UserProfile,
        EntityType.FishSpecies => BlobContainers.FishSpecies,
        EntityType.Page => BlobContainers.FAPage,
        EntityType.Comment or EntityType.Reply => BlobContainers.Comment,
        EntityType.TackleGear or EntityType.TackleGearProduct => BlobContainers.TackleGear,
        _ => throw new NotSupportedException($"No blob container for {type} media")
    };

    /// <summary>
    /// A post of the given type that carries only its id, for messages about a post that is gone.
    /// Types that are not posts give a generic post.
    /// </summary>
    public static PostBase CreateEmptyPostFromId(this EntityType type, string id) => type switch
    {
        EntityType.Catch => new Catch { Id = id },
        EntityType.Location => new FishingSpot { Id = id },
        EntityType.Report => new Report { Id = id },
        EntityType.PostShare => new PostShare { Id = id },
        _ => new PhotoPost { Id = id }
    };

    private static (string Singular, string Plural) GetNames(EntityType type)
    {
        if (Names.TryGetValue(type, out var names))
            return names;

        // Subtypes are named from their member name: Waypoint_Fishing_HoneyHole gives "Honey
        // Hole", AccessPointBoatRamp gives "Boat Ramp".
        var name = type.ToString();
        if (type.GetParentType() is EntityType parent)
        {
            name = name.Substring(name.LastIndexOf('_') + 1);
            if (name.StartsWith(parent.ToString()))
                name = name.Substring(parent.ToString().Length);
        }

        var words = Regex.Replace(name.Replace("_", " "), "(?<=[a-z])(?=[A-Z])", " ").Trim();
        return (words, words.EndsWith("s") ? words : words + "s");
    }

    private static string ApplyCase(string text, bool titleCase) => titleCase ? text : text.ToLowerInvariant();
}
