/*
 * One cached forecast with its creation time, measures date and location id, plus an IsStale
 * check.
 */
using System;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Cache;

public interface IForecastCacheEntry
{
    ForecastSummary ForecastSummary { get; set; }
    DateTime CreationTime { get; set; }
    DateTime MeasuresDate { get; set; }
    string LocationId { get; set; }
    bool IsStale();
}
