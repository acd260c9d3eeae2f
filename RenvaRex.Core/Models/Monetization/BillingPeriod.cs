using System.Text.RegularExpressions;

namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// A store billing period: a count of days, weeks, months or years, as in "P1M" or "P3D".
/// </summary>
public sealed record BillingPeriod(BillingPeriodType Type, int Count)
{
    private static readonly Regex Iso8601 = new Regex(@"^P(\d+)([DWMY])$", RegexOptions.IgnoreCase);

    public static BillingPeriod Months(int count) => new BillingPeriod(BillingPeriodType.Month, count);

    /// <summary>
    /// Reads a single-unit ISO 8601 duration ("P1W", "P3M", "P1Y"); anything else gives null.
    /// </summary>
    public static BillingPeriod FromIso8601(string value)
    {
        var match = string.IsNullOrWhiteSpace(value) ? null : Iso8601.Match(value.Trim());
        if (match == null || !match.Success || !int.TryParse(match.Groups[1].Value, out var count))
            return null;

        var type = char.ToUpperInvariant(match.Groups[2].Value[0]) switch
        {
            'D' => BillingPeriodType.Day,
            'W' => BillingPeriodType.Week,
            'M' => BillingPeriodType.Month,
            _ => BillingPeriodType.Year
        };
        return new BillingPeriod(type, count);
    }
}
