/*
 * Carries one forecast response: measures grouped under string keys, with per-key status and
 * source dictionaries, plus the place, time, ad position and response id it belongs to.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Models.Forecast
{
    public class ForecastSummary
    {
        public  ForecastAdPlacementPosition AdPlacement { get; set; }
        public Coordinate Coordinates { get; set; }
        public IDictionary<string, IList<Measure>> Data { get; set; }

        public float DateTimeOffset { get; set; }
        public DateTime DateTime { get; set; }

        public IDictionary<string, ForecastDataStatus> DataStatus { get; set; }
        public IDictionary<string, ForecastSource> DataSources { get; set; }
        public string ResponseId { get; set; }
        /// <summary>
        /// Folds the other summary's three dictionaries into this one's through the Merge
        /// extension; a null argument throws NullReferenceException on reading its Data, and this
        /// summary's place, time and ResponseId stay unchanged.
        /// </summary>
        public void MergeData(ForecastSummary forecastSummary)
        {
            Data.Merge(forecastSummary.Data);
            DataStatus.Merge(forecastSummary.DataStatus);
            DataSources.Merge(forecastSummary.DataSources);
        }
    }

    /// <summary>
    /// Describes one source of forecast data: its API, name, datum, and the location type, id and
    /// coordinates it was taken for.
    /// </summary>
    public class ForecastSource
    {
        public string Datum { get; set; }
        public string ApiName { get; set; }
        public string Name { get; set; }
        public Enums.EntityType LocationType { get; set; }

        public string LocationId { get; set; }
        public Coordinate Coordinates { get; set; }
    }
}
