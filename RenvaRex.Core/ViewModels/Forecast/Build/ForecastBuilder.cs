/*
 * Fills a forecast object and its 24 hourly entries from a `ForecastSummary` by handing a
 * type-specific strategy one of two measure-picking callbacks. `BuildHourly` and `BuildDaily`
 * first store the summary's time-zone offset, then ask the factory for the strategy matching `T`.
 * The strategy calls back into `DataLoaderNow` or `DataLoaderByHour`, which read
 * `_localTimeZoneOffset` and `_hourIndex` from this instance. Because of that shared state,
 * overlapping calls on one instance would interfere with each other.
 */
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastBuilder : IForecastBuilder
    {
        /// <summary>
        /// Supplies the "closest to now" measure selection used by `DataLoaderNow`.
        /// </summary>
        private IForecastHelper _forecastHelper;
        private IForecastDetailBuilderStrategyFactory _forecastDetailBuilderStrategyFactory;
        /// <summary>
        /// Position in each measure list that `DataLoaderByHour` reads; the hourly loop sets it
        /// before each strategy call.
        /// </summary>
        private int _hourIndex;
        /// <summary>
        /// Hour offset from the summary, stored so the now-loader can resolve the location's
        /// current time.
        /// </summary>
        private float _localTimeZoneOffset;

        public ForecastBuilder(
            IForecastHelper forecastHelper,
            IForecastDetailBuilderStrategyFactory forecastDetailBuilderStrategyFactory)
        {
            _forecastHelper = forecastHelper;
            _forecastDetailBuilderStrategyFactory = forecastDetailBuilderStrategyFactory;
        }

        public void BuildHourly<T>(IForecastConditionHourly<T>? forecast, ForecastSummary dto)
            where T : IForecastCondition, new()
        {
            if (forecast == null)
            {
                return;
            }
            forecast.Clear();

            _localTimeZoneOffset = dto.DateTimeOffset;

            // The summary itself is filled with the now-measure before the hourly entries are
            // built.
            IForecastBuilderStrategy<T> builderStrategy = _forecastDetailBuilderStrategyFactory.Create<T>();

            builderStrategy.Build((T)forecast, dto, DataLoaderNow);

            List<T> forecasts = new List<T>();

            _hourIndex = 0;
            _hourIndex = 0;
            // Each pass builds one entry from the measures at list position 0..23. An entry is
            // kept only when the strategy produced a condition value, so the result can have fewer
            // than 24 entries.
            while (_hourIndex < 24)
            {
                var currForecast = new T();
                builderStrategy.Build(currForecast, dto, DataLoaderByHour);
                if (currForecast.ConditionValue.HasValue)
                {
                    forecasts.Add(currForecast);
                }
                _hourIndex++;
            }

            // When no hour yields a value, `HourlyForecast` keeps whatever `Clear` left.
            if (forecasts.Count > 0)
            {
                forecast.HourlyForecast = forecasts;
            }
        }

        public void BuildDaily<T>(T? forecast, ForecastSummary dto) where T : IForecastCondition, new()
        {
            if (forecast == null)
            {
                return;
            }

            forecast.Clear();

            _localTimeZoneOffset = dto.DateTimeOffset;

            IForecastBuilderStrategy<T> builderStrategy = _forecastDetailBuilderStrategyFactory.Create<T>();
            builderStrategy.Build(forecast, dto, DataLoaderNow);
        }

        /// <summary>
        /// Picks the measure nearest to the location's current time, using the offset stored by the
        /// last Build call.
        /// </summary>
        private Measure? DataLoaderNow(IList<Measure> measureList)
        {
            return _forecastHelper.GetClosestToNowMeasure(measureList, _localTimeZoneOffset);
        }

        /// <summary>
        /// Treats each measure list as ordered by hour and picks the item at `_hourIndex`. For
        /// example, with 10 measures, positions 10 to 23 return null, so at most 10 hourly entries
        /// come out.
        /// </summary>
        private Measure? DataLoaderByHour(IList<Measure> measureList)
        {
            Measure? measure = measureList.Count > _hourIndex ? measureList[_hourIndex] : null;
            if (measure == null || measure.Date == null)
            {
                return null;
            }

            return measure;
        }
    }
}
