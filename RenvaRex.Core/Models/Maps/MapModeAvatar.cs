using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Icon and background colour that represent a map mode.
/// </summary>
public class MapModeAvatar
{
    public MapModeAvatars Icon { get; set; }

    public MapModeAvatarColors Color { get; set; }
}
