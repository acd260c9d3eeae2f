using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Fish sizes are stored in centimeters and edited as feet, inches and fractions.
    /// </summary>
    public class SizeConverter : ISizeConverter
    {
        private const double CmPerInch = 2.54;
        private const double CmPerFoot = 30.48;

        public double FootInchesEigthInchToCM(int foot, int inches, int eighthInch)
            => foot * CmPerFoot + (inches + eighthInch / 8.0) * CmPerInch;

        public double FootInchesTenthInchToCM(int foot, int inches, int tenthInch)
            => foot * CmPerFoot + (inches + tenthInch / 10.0) * CmPerInch;

        public double FootTenthFootToCM(int foot, int tenthFoot) => (foot + tenthFoot / 10.0) * CmPerFoot;

        public double InchesToCM(double inches) => inches * CmPerInch;

        public double MetersToCM(double meter) => meter * 100;

        public double CMToMeters(double cm) => cm / 100;

        /// <summary>
        /// Rounded to a millionth, so whole inches converted there and back stay whole.
        /// </summary>
        public double CMToInches(double cm) => Math.Round(cm / CmPerInch, 6);

        /// <summary>
        /// Rounded to a millionth, so whole feet converted there and back stay whole.
        /// </summary>
        public double CMToFeet(double feet) => Math.Round(feet / CmPerFoot, 6);

        public int CMToFullFeet(double cm) => UnitFormat.Whole(CMToFeet(cm));

        /// <summary>
        /// Tenths of a foot left after the whole feet, 0 to 9.
        /// </summary>
        public int CMToTenthFoot(double cm) => UnitFormat.Whole((CMToFeet(cm) - CMToFullFeet(cm)) * 10);

        /// <summary>
        /// Whole inches left after the whole feet, 0 to 11.
        /// </summary>
        public int CMToFullInches(double cm) => UnitFormat.Whole(CMToInches(cm) - CMToFullFeet(cm) * 12);

        /// <summary>
        /// Eighths of an inch left after the whole inches, 0 to 7.
        /// </summary>
        public int CMToInchesEighth(double cm) => UnitFormat.Whole((CMToInches(cm) - UnitFormat.Whole(CMToInches(cm))) * 8);

        /// <summary>
        /// Tenths of an inch left after the whole inches, 0 to 9.
        /// </summary>
        public int CMToTenthInch(double cm) => UnitFormat.Whole((CMToInches(cm) - UnitFormat.Whole(CMToInches(cm))) * 10);

        public string GetString(LengthUnit scale, double value)
        {
            switch (scale)
            {
                case LengthUnit.FeetInches:
                    var eighths = CMToInchesEighth(value);
                    var fraction = eighths == 0 ? string.Empty : " " + ReduceEighths(eighths);
                    return $"{CMToFullFeet(value)}' {CMToFullInches(value)}{fraction}\"";
                case LengthUnit.MetersCentimeter:
                    return $"{UnitFormat.Number(value, 1)} cm";
                case LengthUnit.Inches:
                    return $"{UnitFormat.Number(CMToInches(value), 1)} in";
                default:
                    return $"{UnitFormat.Number(CMToFeet(value), 1)} ft";
            }
        }

        private static string ReduceEighths(int eighths)
        {
            var denominator = 8;
            while (eighths % 2 == 0 && denominator > 1)
            {
                eighths /= 2;
                denominator /= 2;
            }
            return $"{eighths}/{denominator}";
        }
    }
}
