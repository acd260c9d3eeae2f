/*
 * Carries the counters the server returns for one page over a date range, plus one flag computed
 * from them.
 */
namespace RenvaRex.Core.Models.Insights;

/// <summary>
/// Analytics the server returns for one page over a date range.
/// </summary>
public class PageAnalytics : ISocialTapsAnalytics
{
    public long PageViews { get; set; }
    public long NewFollowers { get; set; }
    public long PostCount { get; set; }
    public long PostImpressions { get; set; }
    public long PostEngagement { get; set; }
    public long WebsiteTaps { get; set; }
    public long FacebookUrlTaps { get; set; }
    public long InstagramUrlTaps { get; set; }
    public long YoutubeUrlTaps { get; set; }
    public long TwitterUrlTaps { get; set; }
    public long SolroLinUrlTaps { get; set; }
    public long TikTokUrlTaps { get; set; }
    /// <summary>
    /// Only the six social link tap counters are summed; WebsiteTaps is left out, so a page with
    /// only website taps gives false.
    /// </summary>
    public bool HasAnySocialTaps => FacebookUrlTaps + InstagramUrlTaps + YoutubeUrlTaps + TwitterUrlTaps + SolroLinUrlTaps + TikTokUrlTaps > 0;
}
