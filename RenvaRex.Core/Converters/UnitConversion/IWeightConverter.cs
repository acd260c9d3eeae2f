/*
 * Declares conversions between grams, kilograms, pounds and ounces, with grams as the value that
 * most members take or return.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface IWeightConverter
    {

        double PoundsToGrams(double pounds);

        double GramsToPounds(double grams);

        double GramsToKiloGrams(double grams);

        double KiloGramsToGrams(double kiloGrams);

        int GramsToFullPounds(double grams);

        int GramsToOuncesRemainder(double grams);

        double PoundsOuncesToGrams(int pounds, int ounces);

        string GetString(WeightUnit scale, double value);

        /// <summary>
        /// grams is a required decimal, while pounds and ounces are optional nullable decimals and
        /// displayBothUnits defaults to true, so a call with only scale and grams is valid.
        /// </summary>
        string GetRecordString(WeightUnit scale, decimal grams, decimal? poundsWeight = null, decimal? ouncesWeight = null, bool displayBothUnits = true);


    }
}
