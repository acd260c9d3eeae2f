using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.Services.Forecast;

/// <summary>
/// Forecast summaries of the weather API: every forecast data set for a place on a date.
/// </summary>
public interface IForecastService
{
    /// <summary>
    /// The measures of the day of date at the coordinates, keyed by data set name.
    /// </summary>
    Task<ForecastSummary> GetForecastSummaryAsync(Coordinate coordinates, DateTime date, CancellationToken cancellationToken);
}
