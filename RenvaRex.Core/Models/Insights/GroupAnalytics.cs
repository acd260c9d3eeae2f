namespace RenvaRex.Core.Models.Insights;

/// <summary>
/// Analytics the server returns for one group over a date range.
/// </summary>
public class GroupAnalytics
{
    public long MembersCount { get; set; }
    public long NewMembers { get; set; }
    public long PostCount { get; set; }
    public long PostImpressions { get; set; }
    public long PostEngagement { get; set; }
}
