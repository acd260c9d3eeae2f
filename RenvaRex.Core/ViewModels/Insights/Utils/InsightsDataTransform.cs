/*
 * Builds insights rows from analytics responses, with each figure formatted with thousands
 * separators. Group and page analytics become complete lists in one call. User analytics work in
 * two steps: BuildUserAnalyticsLoadingItems lays out placeholder rows from the UserRows table,
 * then BuildAndUpdateItems finds each row by its flag, fills its value and appends any social tap
 * rows. Pages and users share BuildSocialTaps through ISocialTapsAnalytics.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Insights;

namespace RenvaRex.Core.ViewModels.Insights.Utils;

/// <summary>
/// Turns analytics into insights rows, one figure each. Social link taps are listed only when
/// there are any.
/// </summary>
public class InsightsDataTransform : IInsightsDataTransform
{
    /// <summary>
    /// Sets the order of the user rows and ties each flag to the figure that fills it. An entry
    /// added here appears both as a loading row and as a filled one.
    /// </summary>
    private static readonly (ProfileAnalyticFlags Flag, string Title, Func<UserAnalytics, long> Value)[] UserRows =
    {
        (ProfileAnalyticFlags.PostCount, "Posts", a => a.PostCount),
        (ProfileAnalyticFlags.AllViews, "Profile Views", a => a.ProfileViews),
        (ProfileAnalyticFlags.PostImpressions, "Post Impressions", a => a.PostImpressions),
        (ProfileAnalyticFlags.PostReach, "Post Reach", a => a.PostReach),
        (ProfileAnalyticFlags.PostEngagement, "Post Engagement", a => a.PostEngagement),
        (ProfileAnalyticFlags.SpecificBrandTaps, "Brand Taps", a => a.BrandTaps),
        (ProfileAnalyticFlags.VideoInsights, "Video Views", a => a.VideoViews),
    };

    /// <summary>
    /// A null response gives an empty list rather than null.
    /// </summary>
    public IReadOnlyList<InsightsListItem> BuildItems(GroupAnalytics groupAnalytics)
    {
        if (groupAnalytics == null)
            return new List<InsightsListItem>();

        return new List<InsightsListItem>
        {
            Row("Members", groupAnalytics.MembersCount),
            Row("New Members", groupAnalytics.NewMembers),
            Row("Posts", groupAnalytics.PostCount),
            Row("Post Impressions", groupAnalytics.PostImpressions),
            Row("Post Engagement", groupAnalytics.PostEngagement),
        };
    }

    /// <summary>
    /// The loading rows carry their flag, which BuildAndUpdateItems later uses to find them, but no
    /// value.
    /// </summary>
    public IReadOnlyList<InsightsListItem> BuildUserAnalyticsLoadingItems() =>
        UserRows.Select(r => new InsightsListItem { Title = r.Title, Flag = r.Flag, IsLoading = true }).ToList();

    /// <summary>
    /// Fills the rows whose figure was asked for; the social tap rows are added after them.
    /// </summary>
    public async Task BuildAndUpdateItems(UserAnalytics userAnalytics, ProfileAnalyticFlags flags, FAObservableCollection<InsightsListItem> currentItems, CancellationToken cancellationToken)
    {
        // A null response leaves the loading rows as they are.
        if (userAnalytics == null)
            return;

        // A row qualifies only when every bit of its flag is set in flags. If flags held only
        // PostCount, just the Posts row would be filled and the rest would stay loading.
        foreach (var row in UserRows.Where(r => (flags & r.Flag) == r.Flag))
        {
            // Rows already missing from the list are skipped, not added.
            var item = currentItems.FirstOrDefault(i => i.Flag == row.Flag);
            if (item == null)
                continue;

            // With the N0 format, 12345 becomes "12,345" in an English culture, with no decimals.
            item.Value = row.Value(userAnalytics).ToString("N0");
            item.IsLoading = false;
        }

        // Social tap rows are appended after the existing rows, and only when all AllTaps bits
        // were requested and at least one tap was recorded.
        if ((flags & ProfileAnalyticFlags.AllTaps) == ProfileAnalyticFlags.AllTaps && userAnalytics.HasAnySocialTaps)
        {
            await currentItems.AddRangeAsync(BuildSocialTaps(userAnalytics), cancellationToken);
        }
    }

    public IReadOnlyList<InsightsListItem> BuildItems(PageAnalytics pageAnalytics)
    {
        if (pageAnalytics == null)
            return new List<InsightsListItem>();

        var items = new List<InsightsListItem>
        {
            Row("Page Views", pageAnalytics.PageViews),
            Row("New Followers", pageAnalytics.NewFollowers),
            Row("Posts", pageAnalytics.PostCount),
            Row("Post Impressions", pageAnalytics.PostImpressions),
            Row("Post Engagement", pageAnalytics.PostEngagement),
            Row("Website Taps", pageAnalytics.WebsiteTaps),
        };

        // Page social taps follow Website Taps and appear only when any were recorded.
        if (pageAnalytics.HasAnySocialTaps)
            items.AddRange(BuildSocialTaps(pageAnalytics));

        return items;
    }

    /// <summary>
    /// All six networks are listed once any tap exists, zeros included.
    /// </summary>
    private static IEnumerable<InsightsListItem> BuildSocialTaps(ISocialTapsAnalytics taps) => new List<InsightsListItem>
    {
        Row("Facebook Taps", taps.FacebookUrlTaps),
        Row("Instagram Taps", taps.InstagramUrlTaps),
        Row("YouTube Taps", taps.YoutubeUrlTaps),
        Row("Twitter Taps", taps.TwitterUrlTaps),
        Row("SolroLin Taps", taps.SolroLinUrlTaps),
        Row("TikTok Taps", taps.TikTokUrlTaps),
    };

    /// <summary>
    /// Fixed rows have no flag and are never in a loading state.
    /// </summary>
    private static InsightsListItem Row(string title, long value) =>
        new InsightsListItem { Title = title, Value = value.ToString("N0") };
}
