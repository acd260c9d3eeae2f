/*
 * Carries switches for building the feed; CanDisplayCommunity starts true unless a caller clears
 * it.
 */
namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedBuilderOptions
    {
        public bool CanDisplayCommunity { get; set; } = true;
    }
}
