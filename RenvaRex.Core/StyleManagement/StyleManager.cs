using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.StyleManagement;

/// <summary>
/// Placeholder images used where an entity has no media of its own. Each access gives a new
/// instance, so callers may change what they get.
/// </summary>
public static class StyleManager
{
    private const string EmptyProfileImage = "avatar";
    private const string EmptyFeedItemImage = "image_location_placeholder";

    public static Media EmptyProfileImageName => new Media { MediaUri = EmptyProfileImage };

    public static Media KeyEmptyProfileImageName => new Media { MediaUri = EmptyProfileImage };

    public static Media EmptyFeedItemMedia => new Media { MediaUri = EmptyFeedItemImage };
}
