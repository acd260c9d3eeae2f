/*
 * Maps each forecast type to one quick-view card builder, all built in the constructor from the
 * forecast helper, the unit conversion factory and the preferences, and returns the same instance
 * from every Create call. Not every builder takes all three: sun takes the helper and preferences,
 * while moon and fish take only the forecast helper. Ten types are mapped, and any other type gets
 * no builder.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView;

/// <summary>
/// One card builder per forecast type, created once from the shared helpers; the builders keep no
/// state between builds, so they are shared by every Create call.
/// </summary>
public class ForecastQuickViewBuilderStrategyFactory : IForecastQuickViewBuilderStrategyFactory
{
    /// <summary>
    /// Never written after the constructor, so Create only ever reads the ten entries set there.
    /// </summary>
    private readonly IReadOnlyDictionary<ForecastType, IForecastQuickViewBuilderStrategy> _strategies;

    /// <summary>
    /// Each builder is created here once, so building this factory is the only place where the
    /// helpers are handed out.
    /// </summary>
    public ForecastQuickViewBuilderStrategyFactory(
        IForecastHelper forecastHelper,
        IUnitConversionFactory unitConversionFactory,
        IPreferences preferences)
    {
        _strategies = new Dictionary<ForecastType, IForecastQuickViewBuilderStrategy>
        {
            [ForecastType.WeatherForecast] = new ForecastWeatherQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
            [ForecastType.WindForecast] = new ForecastWindQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
            [ForecastType.WavesHeight] = new ForecastWavesHeightQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
            [ForecastType.BarometricPressure] = new ForecastBarometricPressureQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
            [ForecastType.TidalStates] = new ForecastTidesQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
            [ForecastType.Sun] = new ForecastSunQuickViewBuilderStrategy(forecastHelper, preferences),
            [ForecastType.MoonPhase] = new ForecastMoonQuickViewBuilderStrategy(forecastHelper),
            [ForecastType.FishForecast] = new ForecastFishQuickViewBuilderStrategy(forecastHelper),
            [ForecastType.WaterLevel] = new ForecastWaterLevelQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
            [ForecastType.WaterFlow] = new ForecastWaterFlowQuickViewBuilderStrategy(forecastHelper, unitConversionFactory, preferences),
        };
    }

    /// <summary>
    /// Null for a type without a card builder.
    /// </summary>
    public IForecastQuickViewBuilderStrategy Create(ForecastType type)
    {
        // TryGetValue instead of the indexer, so an unmapped type gives null rather than a
        // KeyNotFoundException; ForecastQuickViewModel.BuildCard turns that null into a dropped
        // card through its ?. call and the null filter in LoadAsync.
        return _strategies.TryGetValue(type, out var strategy) ? strategy : null;
    }
}
