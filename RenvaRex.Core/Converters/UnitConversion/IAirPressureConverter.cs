using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Pressure values are held in millibars, and every other unit converts to or from that base.
    /// </summary>
    public interface IAirPressureConverter
    {
        double MMBarToInchHG(double mbar);

        double InchHGToMbar(double inchMbar);

        double MbarToPsi(double mbar);

        double PsiToMbar(double psi);

        double MbarToMMofHG(double mbar);

        double MMofHGToMbar(double mmOfHG);

        /// <summary>
        /// One hectopascal equals one millibar, so this pair should return its input unchanged.
        /// </summary>
        double MbarToHectoPascal(double mbar);

        double HectoPascalToMBar(double hPa);

        double MbarToPascal(double mbar);

        double PascalToMBar(double pascal);

        double MbarToBar(double mbar);

        double BarToMBar(double bar);


        /// <summary>
        /// Takes a value in millibars and formats it in the given unit.
        /// </summary>
        string GetString(AirPressureUnit scale, double value);

        /// <summary>
        /// Converts an air pressure value from millibars to the specified unit of measurement.
        /// </summary>
        /// <param name="scale">The target unit of measurement for the conversion.</param>
        /// <param name="value">The air pressure value in millibars.</param>
        /// <returns>The converted air pressure value in the specified unit.</returns>
        double ConvertFromMilibar(AirPressureUnit scale, double value);
    }
}
