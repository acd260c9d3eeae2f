/*
 * Turns the filter and highlight models into separate "name=value" strings and leaves joining them
 * with "&" and adding "?" to the caller. Both public methods are lazy iterators, so a model is
 * read only when the sequence is enumerated, and a null model yields an empty sequence. List
 * fields repeat their name once per value. The order is fixed: species, waters, gear, techniques,
 * waypoint types, years, months, then the two day bounds, days ago and the two text flags.
 */
using RenvaRex.Core.Models.CatchStats;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace RenvaRex.Core.Services.CatchStats;

/// <summary>
/// Query arguments of the catch stats filters and highlights: one argument per selected value
/// (e.g. "fishSpeciesId=1&amp;fishSpeciesId=2"), dates as yyyy-MM-dd, nothing for an unset field.
/// </summary>
public static class CatchStatsQuery
{
    public static IEnumerable<string> FromFilter(CatchStatsFilter filters)
    {
        if (filters == null)
        {
            yield break;
        }

        // The Concat chain sets the order of the arguments in the URL. Any list may be null or
        // contain empty entries, because Repeat drops both.
        foreach (var argument in Repeat("fishSpeciesId", filters.FishSpeciesIds)
            .Concat(Repeat("bodyOfWaterId", filters.BodyOfWaterIds))
            .Concat(Repeat("tackleGearProductId", filters.TackleGearProductIds))
            .Concat(Repeat("fishingTechnique", filters.FishingTechniques))
            .Concat(Repeat("waypointType", filters.WaypointTypes))
            .Concat(Repeat("year", filters.Years))
            .Concat(Repeat("month", filters.Months)))
        {
            yield return argument;
        }

        if (filters.DayFrom.HasValue)
        {
            // Only the date part is sent, and any time of day is dropped. The invariant culture
            // keeps ASCII digits and "-" separators.
            yield return $"dayFrom={filters.DayFrom.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}";
        }

        if (filters.DayTo.HasValue)
        {
            yield return $"dayTo={filters.DayTo.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}";
        }

        // DaysAgo does not depend on DayFrom and DayTo; all three are sent when all three are set.
        if (filters.DaysAgo.HasValue)
        {
            yield return $"daysAgo={filters.DaysAgo.Value}";
        }

        // CatchAndRelease and IsTrophyCatch are text values, sent encoded and only when non-empty.
        if (!string.IsNullOrEmpty(filters.CatchAndRelease))
        {
            yield return $"catchAndRelease={WebUtility.UrlEncode(filters.CatchAndRelease)}";
        }

        if (!string.IsNullOrEmpty(filters.IsTrophyCatch))
        {
            yield return $"isTrophyCatch={WebUtility.UrlEncode(filters.IsTrophyCatch)}";
        }
    }

    public static IEnumerable<string> FromHighlights(CatchStatsHighlights highlights)
    {
        if (highlights == null)
        {
            yield break;
        }

        // Each highlight is sent only when both the object and its Id are non-null. An empty Id is
        // still sent, as "highlightFishSpeciesId=".
        if (highlights.Species?.Id != null) yield return $"highlightFishSpeciesId={WebUtility.UrlEncode(highlights.Species.Id)}";
        if (highlights.Technique?.Id != null) yield return $"highlightFishingTechnique={WebUtility.UrlEncode(highlights.Technique.Id)}";
        if (highlights.Gear?.Id != null) yield return $"highlightTackleGearProductId={WebUtility.UrlEncode(highlights.Gear.Id)}";
        if (highlights.Water?.Id != null) yield return $"highlightBodyOfWaterId={WebUtility.UrlEncode(highlights.Water.Id)}";
        // The month goes out as its number, unencoded, because it cannot contain reserved
        // characters.
        if (highlights.Month.HasValue) yield return $"highlightMonth={highlights.Month.Value}";
    }

    /// <summary>
    /// A null list yields nothing, and null or empty entries are skipped. For example, "month" with
    /// ["3", null, "4"] gives "month=3" and "month=4", with each value URL-encoded.
    /// </summary>
    private static IEnumerable<string> Repeat(string name, IEnumerable<string> values) =>
        (values ?? Enumerable.Empty<string>()).Where(v => !string.IsNullOrEmpty(v)).Select(v => $"{name}={WebUtility.UrlEncode(v)}");
}
