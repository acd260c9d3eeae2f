/*
 * Selects a Giphy feed; GIF is the first member, so it is the default value.
 */
namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public enum GiphyFeed
{
    GIF,
    Stickers
}
