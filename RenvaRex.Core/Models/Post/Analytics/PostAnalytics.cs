namespace RenvaRex.Core.Models.Post.Analytics;

/// <summary>
/// Insight counters for one post. The video figures are null for posts without video.
/// </summary>
public class PostAnalytics
{
    public int ViewedImpressions { get; set; }
    public int Reach { get; set; }
    public int PostViews { get; set; }
    public int Taps { get; set; }
    public int Engagement { get; set; }

    public int? VideoPlays { get; set; }
    public double? VideoWatchSeconds { get; set; }
    public double? VideoWatchAverageSeconds { get; set; }
}
