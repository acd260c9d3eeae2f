/*
 * Holds bit flags that pick which profile analytics to include. The combined member is 1 | 4 | 32
 * | 64 = 101, and All is int.MaxValue, which sets every bit of a positive int.
 */
using System;

namespace RenvaRex.Core.Models.Insights;

[Flags]
public enum ProfileAnalyticFlags
{
    None = 0,
    PostCount = 1 << 0,
    AllViews = 1 << 1,
    AllTaps = 1 << 2,
    PostImpressions = 1 << 3,
    PostReach = 1 << 4,
    PostEngagement = 1 << 5,
    SpecificBrandTaps = 1 << 6,
    VideoInsights = 1 << 7,
    PostCountAllTapsPostEngagementAndSpecificBrandTaps = PostCount | AllTaps | PostEngagement | SpecificBrandTaps,
    All = int.MaxValue,
}
