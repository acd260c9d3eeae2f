using System.Collections.ObjectModel;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Catch posts: detail, random discovery, updates and edit prompts.
/// </summary>
public interface ICatchService
{
    Task<JResponse<Catch>> GetCatchDetails(string postId, CancellationToken cancellationToken);

    Task<JResponse<ObservableCollection<CatchSummaryModel>>> GetRandomCatches(int numberOfItems, CancellationToken cancellationToken);

    /// <summary>
    /// Sends only the values the update carries.
    /// </summary>
    Task UpdateAsync(string postId, CatchValuesUpdate catchUpdate);

    /// <summary>
    /// Stops recommending that the post be completed with the property.
    /// </summary>
    Task DismissUpdateRecommendationAsync(string postId, CatchProperties catchProperty);
}
