/*
 * Lists four initial-screen choices. Skip comes first, so it is 0 and the enum's default value.
 */
namespace RenvaRex.Core.Utilities.DeepLinking
{
    public enum InitialScreen
    {
        Skip,
        HomeView,
        FeedView,
        Notification
    }
}
