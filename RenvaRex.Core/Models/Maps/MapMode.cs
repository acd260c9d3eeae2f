using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// A saved map setup: what the map draws (DataSettings) and which tools it shows, with the
/// identity of its owner. Editable is true only for the user's own modes, and HasUserChanges
/// marks local edits not saved yet.
/// </summary>
public class MapMode
{
    /// <summary>
    /// A new default avatar on each read, so editing one never changes the default.
    /// </summary>
    public static MapModeAvatar DefaultAvatar => new MapModeAvatar
    {
        Icon = MapModeAvatars.Default,
        Color = MapModeAvatarColors.Default
    };

    public string Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public MapModeCategory? Category { get; set; }
    public MapModeAvatar Avatar { get; set; }
    public string IdentityId { get; set; }
    public string IdentityName { get; set; }
    public Media IdentityImage { get; set; }
    public bool Editable { get; set; }
    public bool HasUserChanges { get; set; }
    public bool IsFree { get; set; }
    /// <summary>
    /// Name proposed when this mode is saved as a new one.
    /// </summary>
    public string CopyName => $"{Name} Copy";

    public MapDataSettings DataSettings { get; set; } = new MapDataSettings();
    public MapToolsSettings ToolsSettings { get; set; } = new MapToolsSettings();
}
