/*
 * Produces three lazily loaded display strings for a gauge id: water level, water flow and water
 * temperature. All three are built on one shared lazy GaugeLevels item. That item loads through
 * the weather service's last-values call, with at most two loads at once, and is checked by a
 * freshness rule. Each string loader awaits the shared item and formats one reading in the user's
 * preferred units, or returns null when that reading is missing. Preferences are read each time a
 * string is built, so a unit change shows in strings built after it.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Weather;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.AsyncDataLoader;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Maps.Utils
{
    /// <summary>
    /// Holds the three formatted readings for one gauge, each resolved through the builder's string
    /// loaders.
    /// </summary>
    public class GaugeLazyLevels()
    {
        public LazyItem<string> WaterFlow { get; set; }
        public LazyItem<string> WaterLevel { get; set; }
        public LazyItem<string> Temperature { get; set; }
    }

    public class GaugeLazyDataBuilder : IGaugeLazyDataBuilder
    {
        private readonly IPreferences _preferences;
        private readonly IWeatherService _weatherService;

        private readonly IVolumeConverter _volumeConverter;
        private readonly ILengthConverter _lengthConverter;
        private readonly ITemperatureConverter _temperatureConverter;

        /// <summary>
        /// Keyed by gauge id and producing raw GaugeLevels; the three loaders below take an item of
        /// this loader as their key.
        /// </summary>
        private readonly LazyItemLoader<string, GaugeLevels> _lazyLevelsLoader;
        private readonly LazyItemLoader<ILazyItem<GaugeLevels>, string> _waterLevelLoader;
        private readonly LazyItemLoader<ILazyItem<GaugeLevels>, string> _waterFlowLoader;
        private readonly LazyItemLoader<ILazyItem<GaugeLevels>, string> _waterTemperatureLoader;

        public GaugeLazyDataBuilder(IPreferences preferences, IWeatherService weatherService, IUnitConversionFactory unitConversionFactory)
        {
            _preferences = preferences;
            _weatherService = weatherService;

            _lengthConverter = unitConversionFactory.CreateLengthConverter();
            _volumeConverter = unitConversionFactory.CreateVolumeConverter();
            _temperatureConverter = unitConversionFactory.CreateTemperatureConverter();

            // At most two gauge fetches run at once, and ValidateGaugeLevels is passed as the
            // validator with the freshness rule described there.
            _lazyLevelsLoader = new LazyItemLoader<string, GaugeLevels>.Builder()
                .SetMaxConcurrentLoads(2)
                .SetLoader(_weatherService.GetGaugeLastValues)
                .SetValidator(ValidateGaugeLevels)
                .Build();

            // These three loaders take the shared levels item as input, so the service call sits
            // only in _lazyLevelsLoader and they just convert and format.
            _waterLevelLoader = new LazyItemLoader<ILazyItem<GaugeLevels>, string>.Builder()
                .DisableCaching()
                .SetLoader(BuildWaterLevel)
                .Build();

            _waterFlowLoader = new LazyItemLoader<ILazyItem<GaugeLevels>, string>.Builder()
                .DisableCaching()
                .SetLoader(BuildWaterFlow)
                .Build();

            _waterTemperatureLoader = new LazyItemLoader<ILazyItem<GaugeLevels>, string>.Builder()
                .DisableCaching()
                .SetLoader(BuildWaterTemprature)
                .Build();
        }

        /// <summary>
        /// Awaits the shared levels, then formats the temperature in the preferred temperature
        /// unit. Returns null if the levels loaded as null or hold no temperature value.
        /// </summary>
        private async Task<string?> BuildWaterTemprature(ILazyItem<GaugeLevels> levels, CancellationToken cancellationToken)
        {
            var loadedData = await levels.LoadAsync(cancellationToken);
            if (loadedData?.Temperature?.Value is { } value)
            {
                var unit = _preferences.UserPreferences.TemperatureUnit.Id;
                return _temperatureConverter.GetString(unit, (double)value);
            }

            return null;
        }

        /// <summary>
        /// The flow unit is chosen from the length preference, with FeetInches mapped to Feet. The
        /// cubic-meter value is converted and shown with no decimals and with group separators in
        /// the current culture; for example, 1234.6 becomes "1,235" in an English culture.
        /// </summary>
        private async Task<string?> BuildWaterFlow(ILazyItem<GaugeLevels> levels, CancellationToken cancellationToken)
        {
            var loadedData = await levels.LoadAsync(cancellationToken);
            if (loadedData?.WaterFlow?.Value is { } value)
            {
                var unit = _preferences.UserPreferences.LengthUnit.Id;
                unit = unit is LengthUnit.FeetInches ? LengthUnit.Feet : unit;
                var unitVal = _volumeConverter.ConvertFromCubicMeters(unit, (double)value);
                return $"{unitVal:n0} {_volumeConverter.GetAbbreviation(unit)}";
            }

            return null;
        }

        /// <summary>
        /// Uses the same unit handling as flow but converts from meters and keeps one decimal; for
        /// example, 3.28 shows as "3.3" before the unit abbreviation.
        /// </summary>
        private async Task<string?> BuildWaterLevel(ILazyItem<GaugeLevels> levels, CancellationToken cancellationToken)
        {
            var loadedData = await levels.LoadAsync(cancellationToken);
            if (loadedData?.WaterLevel?.Value is { } value)
            {
                var unit = _preferences.UserPreferences.LengthUnit.Id;
                unit = unit is LengthUnit.FeetInches ? LengthUnit.Feet : unit;
                var unitVal = _lengthConverter.ConvertFromMeters(unit, (double)value);
                return $"{unitVal:n1} {_lengthConverter.GetAbbreviation(unit)}";
            }

            return null;
        }

        /// <summary>
        /// Accepts levels only if ResponseTime is at or after both the start of the current UTC
        /// hour and 20 minutes ago, so the later cutoff wins. At 14:10 the cutoff is 14:00, and at
        /// 14:45 it is 14:25. Null levels or a null ResponseTime make the lifted comparison false,
        /// so they are rejected.
        /// </summary>
        private bool ValidateGaugeLevels(GaugeLevels levels)
        {
            var datetime = DateTime.UtcNow;
            var baseTimeLine = new DateTime(datetime.Year, datetime.Month, datetime.Day, datetime.Hour, 0, 0, datetime.Kind);
            var maxValidTimeline = datetime.AddMinutes(-20);

            var responseTime = levels?.ResponseTime;
            return responseTime >= baseTimeLine && responseTime >= maxValidTimeline;
        }

        /// <summary>
        /// Each call makes a new levels item for the id and hands that same item to all three
        /// string items. The three readings therefore come from one GaugeLevels item, not three
        /// separate ones.
        /// </summary>
        public GaugeLazyLevels BuildLevels(string id)
        {
            var levels = new LazyLoadedItem<string, GaugeLevels>(_lazyLevelsLoader, id);

            return new GaugeLazyLevels
            {
                WaterLevel = new LazyLoadedItem<ILazyItem<GaugeLevels>, string>(_waterLevelLoader, levels),
                WaterFlow = new LazyLoadedItem<ILazyItem<GaugeLevels>, string>(_waterFlowLoader, levels),
                Temperature = new LazyLoadedItem<ILazyItem<GaugeLevels>, string>(_waterTemperatureLoader, levels),
            };

        }
    }
}
