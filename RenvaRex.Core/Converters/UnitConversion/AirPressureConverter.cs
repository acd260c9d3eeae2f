/*
 * Converts millibar values to and from inches and millimetres of mercury, psi, hectopascals,
 * pascals and bars, and formats a pressure in a chosen unit. Each pair multiplies or divides by
 * one factor, so a round trip returns the input up to floating-point rounding.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Air pressures are stored in millibars (1 mbar = 1 hPa = 100 Pa).
    /// </summary>
    public class AirPressureConverter : IAirPressureConverter
    {
        /// <summary>
        /// Millibars in one inch of mercury; for example, 1013.25 / 33.8639 ≈ 29.92 inHg.
        /// </summary>
        private const double MbarPerInchHg = 33.8638866667;
        private const double MbarPerPsi = 68.9475729318;
        /// <summary>
        /// Millibars in one millimetre of mercury, so 1013.25 mbar ≈ 760.0 mmHg.
        /// </summary>
        private const double MbarPerMmHg = 1.33322387415;

        public double MMBarToInchHG(double mbar) => mbar / MbarPerInchHg;

        public double InchHGToMbar(double inchMbar) => inchMbar * MbarPerInchHg;

        public double MbarToPsi(double mbar) => mbar / MbarPerPsi;

        public double PsiToMbar(double psi) => psi * MbarPerPsi;

        public double MbarToMMofHG(double mbar) => mbar / MbarPerMmHg;

        public double MMofHGToMbar(double mmOfHG) => mmOfHG * MbarPerMmHg;

        /// <summary>
        /// Millibar and hectopascal are the same size, so both directions return the value
        /// unchanged.
        /// </summary>
        public double MbarToHectoPascal(double mbar) => mbar;

        public double HectoPascalToMBar(double hPa) => hPa;

        public double MbarToPascal(double mbar) => mbar * 100;

        public double PascalToMBar(double pascal) => pascal / 100;

        public double MbarToBar(double mbar) => mbar / 1000;

        public double BarToMBar(double bar) => bar * 1000;

        /// <summary>
        /// Only Pascal, Bar and InchOfHG are converted; any other unit gets the millibar value back
        /// as it is.
        /// </summary>
        public double ConvertFromMilibar(AirPressureUnit scale, double value) => scale switch
        {
            AirPressureUnit.Pascal => MbarToPascal(value),
            AirPressureUnit.Bar => MbarToBar(value),
            AirPressureUnit.InchOfHG => MMBarToInchHG(value),
            _ => value
        };

        /// <summary>
        /// The pressure with as many decimals as its unit needs, e.g. "29.92 inHg" or "1013 mbar".
        /// </summary>
        public string GetString(AirPressureUnit scale, double value)
        {
            var converted = ConvertFromMilibar(scale, value);
            // Passes 0 decimals to UnitFormat.Number for pascal and millibar, 3 for bar and 2 for
            // inHg; for example, 1013.25 mbar as Bar gives 1.013 bar. The fall-through arm labels
            // the value mbar, matching ConvertFromMilibar's default.
            return scale switch
            {
                AirPressureUnit.Pascal => $"{UnitFormat.Number(converted, 0)} Pa",
                AirPressureUnit.Bar => $"{UnitFormat.Number(converted, 3)} bar",
                AirPressureUnit.InchOfHG => $"{UnitFormat.Number(converted, 2)} inHg",
                _ => $"{UnitFormat.Number(converted, 0)} mbar"
            };
        }
    }
}
