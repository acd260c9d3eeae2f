using RenvaRex.Core.Models.Feed;

namespace RenvaRex.Core.ViewModels.Anglers.Utils;

/// <summary>
/// Anglers the app recommends to the user.
/// </summary>
public interface ISuggestedAnglersListDataLoader
{
    Task<IEnumerable<FeedItemEntity>> GetRenvaRexRecommendedAnglers(CancellationToken cancellationToken);
}
