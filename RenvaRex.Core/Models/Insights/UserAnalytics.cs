namespace RenvaRex.Core.Models.Insights;

/// <summary>
/// Analytics the server returns for one user over a date range; only the parts asked for with
/// ProfileAnalyticFlags are filled.
/// </summary>
public class UserAnalytics : ISocialTapsAnalytics
{
    public long PostCount { get; set; }
    public long ProfileViews { get; set; }
    public long PostImpressions { get; set; }
    public long PostReach { get; set; }
    public long PostEngagement { get; set; }
    public long BrandTaps { get; set; }
    public long VideoViews { get; set; }
    public long FacebookUrlTaps { get; set; }
    public long InstagramUrlTaps { get; set; }
    public long YoutubeUrlTaps { get; set; }
    public long TwitterUrlTaps { get; set; }
    public long SolroLinUrlTaps { get; set; }
    public long TikTokUrlTaps { get; set; }
    public bool HasAnySocialTaps => FacebookUrlTaps + InstagramUrlTaps + YoutubeUrlTaps + TwitterUrlTaps + SolroLinUrlTaps + TikTokUrlTaps > 0;
}
