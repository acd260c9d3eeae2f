/*
 * Turns temperatures kept in Celsius into the user's scale and formats them. GetString goes
 * through ConvertFromCelcious, which converts only for Fahrenheit and passes any other scale
 * through unchanged.
 */
using System.Globalization;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Temperatures are stored in degrees Celsius.
    /// </summary>
    public class TemperatureConverter : ITemperatureConverter
    {
        /// <summary>
        /// For example, 100 gives 100 * 9 / 5 + 32 = 212.
        /// </summary>
        public double CelsiusToFahrenheit(double celsius) => celsius * 9 / 5 + 32;

        /// <summary>
        /// The inverse of CelsiusToFahrenheit: 212 gives (212 - 32) * 5 / 9 = 100.
        /// </summary>
        public double FahrenheitToCelsius(double fahrenheit) => (fahrenheit - 32) * 5 / 9;

        public double ConvertFromCelcious(TemperatureUnit scale, double value)
            => scale == TemperatureUnit.Fahrenheit ? CelsiusToFahrenheit(value) : value;

        /// <summary>
        /// Whole degrees with the unit, e.g. "72 °F".
        /// </summary>
        public string GetString(TemperatureUnit scale, double value)
            => string.Format(CultureInfo.InvariantCulture, "{0:0} {1}", ConvertFromCelcious(scale, value),
                scale == TemperatureUnit.Fahrenheit ? "°F" : "°C");
    }
}
