using System;

namespace RenvaRex.Core.Models.Insights;

/// <summary>
/// The period analytics are asked for; either end may be open (null).
/// </summary>
public class InsightsDateRange
{
    public DateTime? StartsOn { get; set; }
    public DateTime? EndsOn { get; set; }
}
