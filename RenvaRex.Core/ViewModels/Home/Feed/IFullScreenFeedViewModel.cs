namespace RenvaRex.Core.ViewModels.Home.Feed
{
    /// <summary>
    /// Marks a feed shown full screen; components leaving it for another screen first ask for the
    /// full-screen mode to end.
    /// </summary>
    public interface IFullScreenFeedViewModel
    {
    }
}
