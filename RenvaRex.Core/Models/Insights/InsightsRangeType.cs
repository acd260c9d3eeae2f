/*
 * Lists the time spans an insights view can cover, from all time to a custom date.
 */
namespace RenvaRex.Core.Models.Insights;

public enum InsightsRangeType
{
    AllTime,
    Today,
    ThisWeek,
    ThisMonth,
    CustomDate,
}
