/*
 * Hands out the detail builder for a given forecast condition type. Ten builders, one per
 * condition, are injected once and kept for the factory's lifetime, and Create<T> maps a condition
 * type to the matching one. Callers get the same builder instance on every request for a type, so
 * one builder serves every forecast of that type. A null result means either that T is none of the
 * ten listed condition types or that the stored builder does not implement
 * IForecastBuilderStrategy<T>.
 */
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastDetailBuilderStrategyFactory : IForecastDetailBuilderStrategyFactory
    {
        /// <summary>
        /// One builder per condition type; these are assigned only in the constructor.
        /// </summary>
        private IForecastWeatherDetailBuilderStrategy _forecastWeatherBuilderStrategy;
        private IForecastBarometricPressureDetailBuilderStrategy _forecastBarometricPressureDetailBuilderStrategy;
        private IForecastWindDetailBuilderStrategy _forecastWindDetailBuilderStrategy;
        private IForecastWavesHeightDetailBuilderStrategy _forecastWavesHeightDetailBuilderStrategy;
        private IForecastWaterLevelDetailBuilderStrategy _forecastWaterLevelDetailBuilderStrategy;
        private IForecastWaterFlowDetailBuilderStrategy _forecastWaterFlowDetailBuilderStrategy;
        private IForecastTideDetailBuilderStrategy _forecastTideDetailBuilderStrategy;
        private IForecastMoonDetailBuilderStrategy _forecastMoonDetailBuilderStrategy;
        private IForecastSunDetailBuilderStrategy _forecastSunDetailBuilderStrategy;
        private IForecastFishDetailBuilderStrategy _forecastFishDetailBuilderStrategy;

        /// <summary>
        /// None of the arguments is checked for null here, so a null builder only shows up later as
        /// a null returned by Create&lt;T&gt; for that type.
        /// </summary>
        public ForecastDetailBuilderStrategyFactory(IForecastWeatherDetailBuilderStrategy forecastWeatherBuilderStrategy,
                                                    IForecastBarometricPressureDetailBuilderStrategy forecastBarometricPressureDetailBuilderStrategy,
                                                    IForecastWindDetailBuilderStrategy forecastWindDetailBuilderStrategy,
                                                    IForecastWavesHeightDetailBuilderStrategy forecastWavesHeightDetailBuilderStrategy,
                                                    IForecastWaterLevelDetailBuilderStrategy forecastWaterLevelDetailBuilderStrategy,
                                                    IForecastWaterFlowDetailBuilderStrategy forecastWaterFlowDetailBuilderStrategy,
                                                    IForecastTideDetailBuilderStrategy forecastTideDetailBuilderStrategy,
                                                    IForecastMoonDetailBuilderStrategy forecastMoonDetailBuilderStrategy,
                                                    IForecastSunDetailBuilderStrategy forecastSunDetailBuilderStrategy,
                                                    IForecastFishDetailBuilderStrategy forecastFishDetailBuilderStrategy)
        {
            _forecastWeatherBuilderStrategy = forecastWeatherBuilderStrategy;
            _forecastBarometricPressureDetailBuilderStrategy = forecastBarometricPressureDetailBuilderStrategy;
            _forecastWindDetailBuilderStrategy = forecastWindDetailBuilderStrategy;
            _forecastWavesHeightDetailBuilderStrategy = forecastWavesHeightDetailBuilderStrategy;
            _forecastWaterLevelDetailBuilderStrategy = forecastWaterLevelDetailBuilderStrategy;
            _forecastWaterFlowDetailBuilderStrategy = forecastWaterFlowDetailBuilderStrategy;
            _forecastTideDetailBuilderStrategy = forecastTideDetailBuilderStrategy;
            _forecastMoonDetailBuilderStrategy = forecastMoonDetailBuilderStrategy;
            _forecastSunDetailBuilderStrategy = forecastSunDetailBuilderStrategy;
            _forecastFishDetailBuilderStrategy = forecastFishDetailBuilderStrategy;
        }

        /// <summary>
        /// T is created through its parameterless constructor only so its runtime type can be
        /// tested, which means each call allocates one throwaway instance. The `as` cast yields
        /// null instead of throwing when the stored builder's interface does not match
        /// IForecastBuilderStrategy&lt;T&gt;. For example, Create&lt;WindForecast&gt;() returns the
        /// wind builder only if that builder implements
        /// IForecastBuilderStrategy&lt;WindForecast&gt;.
        /// </summary>
        public IForecastBuilderStrategy<T> Create<T>() where T : IForecastCondition, new()
        {
            var obj = new T();

            // The checks use `is` and run in this order with the first match winning, so a
            // subclass of a listed type gets its base type's builder.
            if (obj is WeatherForecast)
                return _forecastWeatherBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is BarometricPressureForecast)
                return _forecastBarometricPressureDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is WindForecast)
                return _forecastWindDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is WavesForecast)
                return _forecastWavesHeightDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is WaterLevelForecast)
                return _forecastWaterLevelDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is WaterFlowForecast)
                return _forecastWaterFlowDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is TideForecast)
                return _forecastTideDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is MoonForecast)
                return _forecastMoonDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is SunForecast)
                return _forecastSunDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else if (obj is FishForecast)
                return _forecastFishDetailBuilderStrategy as IForecastBuilderStrategy<T>;
            else
                return null;
        }
    }
}
