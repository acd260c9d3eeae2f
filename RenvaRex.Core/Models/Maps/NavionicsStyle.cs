/*
 * Lists the rendering styles: normal, or transparency tinted green, black or white.
 */
namespace RenvaRex.Core.Models.Maps;

public enum NavionicsStyle
{
    Normal,
    GreenTransparency,
    BlackTransparency,
    WhiteTransparency,
}
