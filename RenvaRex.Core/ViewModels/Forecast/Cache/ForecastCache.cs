/*
 * Keeps forecast summaries in memory, keyed by measures date and location id, and serves them only
 * while fresh. `CacheData` updates an existing entry in place instead of adding a second one. That
 * keeps at most one entry per key, which the `SingleOrDefault` lookups rely on, since they throw
 * on duplicates. Stale entries are never removed; they are only refreshed by a later `CacheData`
 * call.
 */
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Cache;

public class ForecastCache : IForecastCache
{
    private IList<IForecastCacheEntry> _dataCacheEntries = new List<IForecastCacheEntry>();

    /// <summary>
    /// Returns null when no entry exists for the key or the entry is stale.
    /// </summary>
    public ForecastSummary GetData(DateTime measuresDate, string locationId)
    {
        var entry = _dataCacheEntries.SingleOrDefault(ce =>
        {
            return !ce.IsStale() && ce.MeasuresDate == measuresDate && ce.LocationId == locationId;
        });
        return entry?.ForecastSummary ?? null;
    }

    public void CacheData(ForecastSummary forecastSummary, DateTime measuresDate, string locationId)
    {
        IForecastCacheEntry? entry = _dataCacheEntries.SingleOrDefault(ce => ce.MeasuresDate == measuresDate && ce.LocationId == locationId);
        if (entry == null)
        {
            entry = new ForecastCacheEntry()
            {
                CreationTime = DateTime.Now,
                MeasuresDate = measuresDate,
                ForecastSummary = forecastSummary,
                LocationId = locationId
            };
            _dataCacheEntries.Add(entry);
        }
        else
        {
            entry.ForecastSummary = forecastSummary;
            entry.CreationTime = DateTime.Now;
        }
    }
}



public class ForecastCacheEntry : IForecastCacheEntry
{
    public ForecastSummary ForecastSummary { get; set; } = null!;

    public DateTime CreationTime { get; set; }

    public DateTime MeasuresDate { get; set; }

    public string LocationId { get; set; } = null!;

    /// <summary>
    /// An entry becomes stale after 15 minutes or when the day of month changes. For example, one
    /// created at 23:55 is stale at 00:05.
    /// </summary>
    public bool IsStale()
    {
        return CreationTime.AddMinutes(15.0) < DateTime.Now
               || DateTime.Now.Day != CreationTime.Day;
    }
}
