/*
 * Converts app feed items into flat test models that carry position, owner, text and an ad
 * category. Convert picks a factory by the item's runtime type, with one factory for each
 * supported kind. Unsupported kinds, and any exception thrown while mapping, are written to the
 * console and give null. FindAdType turns a post into the test AdType enum.
 */
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.ViewModels.FAList;
using System;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.Home.Feed;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels;

namespace RenvaRex.UI.Tests.Core.Models;

public class UITestFeedItemModel : UITestFeedItemSummaryBase
{
    public string? Description { get; set; }
    public bool IsSponsored { get; set; }
    public AdType AdType { get; set; }

    public static UITestFeedItemModel Convert(IFAItem feedItem, int position)
    {
        try
        {
            switch (feedItem)
            {
                case FeedPostItem post:
                    return FromFeedPostItem(post, position);
                case FeedRecommendationsListItem recommendationsItem:
                    return FromRecommendationsItem(recommendationsItem, position);
                case FAListPlaceholderItem placeholderItem:
                    return FromFAListPlaceholderItem(placeholderItem, position);
                default:
                    // Thrown only so the catch below logs its message, after which the method
                    // returns null.
                    throw new ArgumentException($"Cannot convert unsupported Post Type: {feedItem.GetType()}");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }

        return null;
    }

    public static UITestFeedItemModel FromFeedPostItem(FeedPostItem post, int position) => new UITestFeedItemModel()
    {
        Id = post.Id,
        Type = post.Type,
        Position = position,
        Owner = post.IdentityType,
        OwnerName = post.Header.Text,
        Title = post.Title,
        Description = post.PostDescription?.ToString(),
        IsSponsored = post.IsSponsored,
        AdType = FindAdType(post)
    };

    /// <summary>
    /// The external ad check runs first, so an external ad takes its category from its external
    /// type even when IsSponsored is set. Any external type other than programmatic or direct sales
    /// becomes AdPlaceholder.
    /// </summary>
    private static AdType FindAdType(FeedPostItem post)
    {
        if (post is FeedExternalAdItem externalAd)
        {
            // The test enum shares its name with the marketing enum, so the full name is needed
            // here to reach the app's values.
            if (externalAd.ExternalAdType == RenvaRex.Core.Models.Marketing.AdType.ExternalProgrammatic)
                return AdType.ExternalProgrammatic;
            else if (externalAd.ExternalAdType == RenvaRex.Core.Models.Marketing.AdType.ExternalDirectSales)
                return AdType.ExternalDirectSales;
            else
                return AdType.AdPlaceholder;
        }
        else if (post.IsSponsored)
        {
            return AdType.Internal;
        }
        else
        {
            return AdType.NotAnAd;
        }
    }

    /// <summary>
    /// Recommendation lists are recorded as User entities with no owner or description. AdType
    /// keeps its default, NotAnAd, and IsSponsored stays false.
    /// </summary>
    public static UITestFeedItemModel FromRecommendationsItem(FeedRecommendationsListItem recommendationsItem, int position) => new UITestFeedItemModel()
    {
        Id = recommendationsItem.Id,
        Type = EntityType.User,
        Position = position,
        Title = recommendationsItem.Title
    };

    /// <summary>
    /// The item and position are ignored. Only Title is set, so every other member keeps its
    /// default.
    /// </summary>
    public static UITestFeedItemModel FromFAListPlaceholderItem(FAListPlaceholderItem item, int position) => new UITestFeedItemModel()
    {
        Title = "Placeholder"
    };
}
