using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Common
{
    /// <summary>
    /// Marks a row of a feed.
    /// </summary>
    public interface IFeedItem : IFAItem
    {
    }
}
