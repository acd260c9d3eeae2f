/*
 * Gives each weather layer type a colour scale: a unit, a minimum-to-maximum range and coloured
 * steps. ScaleByType chooses a palette and a range for each type, and Create turns them into steps
 * spread evenly over the range. Palettes are shared between layers, so changing one recolours
 * every layer that uses it.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Primitives;

namespace RenvaRex.Core.ViewModels.Maps.Data
{
    /// <summary>
    /// Colour scales of the weather layers. Each scale spreads its palette evenly over the value
    /// range, the first colour at the minimum and the last at the maximum.
    /// </summary>
    public static class WeatherScales
    {
        /// <summary>
        /// One colour of a scale and the raw value (in the scale's unit) where it applies.
        /// </summary>
        public record Step(int R, int G, int B, float Point);

        /// <summary>
        /// Steps in increasing order of Point; Ranges holds the minimum and maximum value.
        /// </summary>
        public class Scale
        {
            /// <summary>
            /// The unit in which Ranges and each Step Point are expressed.
            /// </summary>
            public UnitType UnitType { get; init; }
            /// <summary>
            /// Steps run in palette order, from the minimum to the maximum.
            /// </summary>
            public Step[] Steps { get; init; }
            /// <summary>
            /// Holds two values, minimum then maximum, for every created scale; it is null for the
            /// fallback scale.
            /// </summary>
            public float[] Ranges { get; init; }
        }

        /// <summary>
        /// Nine colours; also used for pressure, dew point and wind chill, not only for
        /// temperatures.
        /// </summary>
        private static readonly (int R, int G, int B)[] Temperature =
            [(49, 54, 149), (69, 117, 180), (116, 173, 209), (171, 217, 233), (254, 224, 144), (253, 174, 97), (244, 109, 67), (215, 48, 39), (165, 0, 38)];

        /// <summary>
        /// Nine colours, used for radar, rain and UV index.
        /// </summary>
        private static readonly (int R, int G, int B)[] Precipitation =
            [(166, 217, 106), (102, 189, 99), (26, 152, 80), (254, 224, 139), (253, 174, 97), (244, 109, 67), (215, 48, 39), (165, 0, 38), (152, 78, 163)];

        /// <summary>
        /// Eight colours, used for lightning, speeds and wave and swell heights.
        /// </summary>
        private static readonly (int R, int G, int B)[] Speed =
            [(198, 219, 239), (107, 174, 214), (33, 113, 181), (65, 171, 93), (254, 217, 118), (253, 141, 60), (227, 26, 28), (128, 0, 38)];

        /// <summary>
        /// Five colours, used for snow depth, humidity, visibility, satellite, cloud and period
        /// layers.
        /// </summary>
        private static readonly (int R, int G, int B)[] Sequential =
            [(247, 251, 255), (198, 219, 239), (107, 174, 214), (33, 113, 181), (8, 48, 107)];

        /// <summary>
        /// The first and last colours are the same, so 0 and 360 degrees, which are the same
        /// direction, get the same colour.
        /// </summary>
        private static readonly (int R, int G, int B)[] Direction =
            [(228, 26, 28), (255, 127, 0), (255, 255, 51), (77, 175, 74), (55, 126, 184), (152, 78, 163), (228, 26, 28)];

        /// <summary>
        /// The scale of a layer type; a type without one gets a scale with no steps.
        /// </summary>
        public static Scale ScaleByType(WeatherLayerType type) => type switch
        {
            WeatherLayerType.Radar => Create(UnitType.dBZ, 5, 75, Precipitation),
            WeatherLayerType.Lightning => Create(UnitType.Seconds, 0, 1800, Speed),
            WeatherLayerType.Rain => Create(UnitType.MillimetersPerSecond, 0, 0.01f, Precipitation),
            WeatherLayerType.SnowDepth => Create(UnitType.Meters, 0, 2, Sequential),
            WeatherLayerType.AirPressure => Create(UnitType.MbarPressure, 960, 1050, Temperature),
            WeatherLayerType.SurfaceTemperatures => Create(UnitType.Celsius, -30, 45, Temperature),
            WeatherLayerType.DewPoint => Create(UnitType.Celsius, -30, 30, Temperature),
            WeatherLayerType.Humidity => Create(UnitType.Percentage, 0, 1, Sequential),
            WeatherLayerType.WindDirection => Create(UnitType.NormalizedDegrees, 0, 360, Direction),
            WeatherLayerType.WindSpeed => Create(UnitType.MetersPerSecond, 0, 30, Speed),
            WeatherLayerType.WindGusts => Create(UnitType.MetersPerSecond, 0, 40, Speed),
            WeatherLayerType.WindChill => Create(UnitType.Celsius, -40, 20, Temperature),
            WeatherLayerType.Visibility => Create(UnitType.Meters, 0, 20000, Sequential),
            WeatherLayerType.SatelliteVisible => Create(UnitType.RawNumber, 0, 1, Sequential),
            WeatherLayerType.CloudCoverage => Create(UnitType.Percentage, 0, 1, Sequential),
            WeatherLayerType.UVIndex => Create(UnitType.RawNumber, 0, 11, Precipitation),
            WeatherLayerType.SeaSurfaceTemperature => Create(UnitType.Celsius, -2, 32, Temperature),
            WeatherLayerType.OceanCurrentsDirection => Create(UnitType.NormalizedDegrees, 0, 360, Direction),
            WeatherLayerType.OceanCurrentsSpeed => Create(UnitType.MetersPerSecond, 0, 2, Speed),
            WeatherLayerType.WaveDirection => Create(UnitType.NormalizedDegrees, 0, 360, Direction),
            WeatherLayerType.WaveHeight => Create(UnitType.Meters, 0, 8, Speed),
            WeatherLayerType.WavePeriods => Create(UnitType.Seconds, 0, 20, Sequential),
            WeatherLayerType.SwellDirection => Create(UnitType.NormalizedDegrees, 0, 360, Direction),
            WeatherLayerType.SwellHeight => Create(UnitType.Meters, 0, 8, Speed),
            WeatherLayerType.SwellPeriods => Create(UnitType.Seconds, 0, 20, Sequential),
            _ => new Scale { UnitType = UnitType.RawNumber, Steps = [], Ranges = null }
        };

        /// <summary>
        /// The palette index is mapped linearly onto the range. For example, SurfaceTemperatures
        /// uses nine colours over -30 to 45, which gives steps of 75 / 8 = 9.375 at -30, -20.625
        /// and so on up to 45. Rain with nine colours over 0 to 0.01 gives steps of 0.00125.
        /// </summary>
        private static Scale Create(UnitType unitType, float min, float max, (int R, int G, int B)[] palette)
        {
            // Dividing by the last index puts the final colour exactly at max; because min is a
            // float, the arithmetic stays in floating point.
            var last = palette.Length - 1;
            return new Scale
            {
                UnitType = unitType,
                Ranges = [min, max],
                Steps = palette
                    .Select((c, i) => new Step(c.R, c.G, c.B, min + (max - min) * i / last))
                    .ToArray()
            };
        }
    }
}
