/*
 * Offers three shared sections behind a private constructor, so no other instances exist; Equals
 * is not overridden, so sections compare by reference.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public class MapToolbarSection
{
    public static readonly MapToolbarSection TopSection = new()
    {
        Alignment = MapToolbarSectionAlignment.Top,
    };

    public static readonly MapToolbarSection MiddleSection = new()
    {
        Alignment = MapToolbarSectionAlignment.Center,
    };

    public static readonly MapToolbarSection BottomSection = new()
    {
        Alignment = MapToolbarSectionAlignment.Bottom,
    };

    public MapToolbarSectionAlignment Alignment { get; set; }

    private MapToolbarSection()
    {
    }
}
