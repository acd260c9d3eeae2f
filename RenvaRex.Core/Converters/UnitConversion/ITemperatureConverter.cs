/*
 * Declares Celsius–Fahrenheit conversions both ways, a string formatter, and a conversion from
 * Celsius into a chosen TemperatureUnit.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface ITemperatureConverter
    {
        double CelsiusToFahrenheit(double celsius);

        double FahrenheitToCelsius(double fahrenheit);

        string GetString(TemperatureUnit scale, double value);

        double ConvertFromCelcious(TemperatureUnit scale, double value);
    }
}
