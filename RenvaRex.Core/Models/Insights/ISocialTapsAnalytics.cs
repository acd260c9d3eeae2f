/*
 * Gives read-only tap counts for each linked social network as longs, plus a bool HasAnySocialTaps
 * for callers.
 */
namespace RenvaRex.Core.Models.Insights;

public interface ISocialTapsAnalytics
{
    long FacebookUrlTaps { get; }
    long InstagramUrlTaps { get; }
    long YoutubeUrlTaps { get; }
    long TwitterUrlTaps { get; }
    long SolroLinUrlTaps { get; }
    long TikTokUrlTaps { get; }
    bool HasAnySocialTaps { get; }
}
