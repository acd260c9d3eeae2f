/*
 * Enumerates the kinds of post that can be added, including generic and shared posts.
 */
namespace RenvaRex.Core.ViewModels.Medias
{
    public enum AddPostTypes
    {
        Catch,
        FishingSpot,
        Report,
        Generic,
        Share
    }
}
