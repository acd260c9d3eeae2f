/*
 * Value types for a toolbar item's look; as record structs they compare field by field, which lets
 * MapToolbarItem.Refresh detect changes.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public record struct MapToolbarItemAppearance
{
    public string Image;
    public string Label;
    public bool IsVisible;
    public MapToolbarItemStyle Style;

    /// <summary>
    /// Gives new() a visible item with empty text and the default style; default(T) skips this
    /// constructor and leaves nulls and false.
    /// </summary>
    public MapToolbarItemAppearance()
    {
        Image = "";
        Label = "";
        IsVisible = true;
        Style = new MapToolbarItemStyle();
    }
}

public record struct MapToolbarItemStyle()
{
    public static readonly RenvaRex.Core.Utilities.FAColor DefaultTint =
        Utilities.FAColorResolved.FromRGB(0, 0, 0).WithDarkVariation(255, 255, 255);

    public bool ShowDivider = false;
    public bool IsVipOnly = false;
    public bool ShowRedIndicator = false;
    public bool ShowBorderIndicator = false;
    public bool ShouldTint = true;
    public bool ShouldFill = false;
    public Utilities.FAColor TintColor = DefaultTint;
}
