/*
 * Gives a banner's display state: hidden, animating or visible.
 */
namespace RenvaRex.Core.Services;

public enum BannerStatus
{
    Hidden,
    Animating,
    Visible
}
