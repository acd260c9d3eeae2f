/*
 * Recommendation card subtype that adds no members, so only its type sets it apart.
 */
namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedRecommendationMoreItem : FeedRecommendationItem
    {
    }
}
