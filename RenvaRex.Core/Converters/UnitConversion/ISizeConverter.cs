/*
 * Declares length conversions centred on centimetres, taking feet, inches and fractions of an inch
 * or foot as separate int parts and giving whole-number parts back.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface ISizeConverter
    {
        double FootInchesEigthInchToCM(int foot, int inches, int eighthInch);

        double FootInchesTenthInchToCM(int foot, int inches, int tenthInch);

        double FootTenthFootToCM(int foot, int tenthFoot);

        double InchesToCM(double inches);

        double MetersToCM(double meter);

        double CMToMeters(double cm);

        double CMToInches(double cm);

        /// <summary>
        /// Each int-returning member gives a single part, so a caller that needs feet and inches
        /// together combines the results of several calls.
        /// </summary>
        int CMToFullFeet(double cm);

        int CMToTenthFoot(double cm);

        double CMToFeet(double feet);

        int CMToFullInches(double cm);

        int CMToInchesEighth(double cm);

        int CMToTenthInch(double cm);

        string GetString(LengthUnit scale, double value);

    }
}
