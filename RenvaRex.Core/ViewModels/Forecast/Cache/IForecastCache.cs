/*
 * Stores and fetches forecast summaries keyed by both the measures date and the location id.
 */
using System;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Cache;

public interface IForecastCache
{
    ForecastSummary GetData(DateTime measuresDate, string locationId);
    void CacheData(ForecastSummary forecastSummary, DateTime measuresDate, string locationId);
}
