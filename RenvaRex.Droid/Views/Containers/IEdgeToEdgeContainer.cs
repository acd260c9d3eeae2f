namespace RenvaRex.Droid.Views.Containers;

/// <summary>
/// Represents a container that supports edge-to-edge (full screen) rendering on Android.
/// </summary>
public interface IEdgeToEdgeContainer
{
    /// <summary>
    /// Mask deciding which bottom inset the container applies as padding.
    /// </summary>
    int BottomInsetMask { get; set; }
    void ClearEdgeToEdgePadding();
}
