using System.Globalization;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Weights are stored in grams.
    /// </summary>
    public class WeightConverter : IWeightConverter
    {
        private const double GramsPerPound = 453.59237;
        private const double GramsPerOunce = GramsPerPound / 16;

        public double PoundsToGrams(double pounds) => pounds * GramsPerPound;

        public double GramsToPounds(double grams) => grams / GramsPerPound;

        public double GramsToKiloGrams(double grams) => grams / 1000;

        public double KiloGramsToGrams(double kiloGrams) => kiloGrams * 1000;

        public int GramsToFullPounds(double grams) => UnitFormat.Whole(GramsToPounds(grams));

        /// <summary>
        /// Whole ounces left after the whole pounds, 0 to 15.
        /// </summary>
        public int GramsToOuncesRemainder(double grams)
            => Math.Min(15, (int)Math.Round((grams - GramsToFullPounds(grams) * GramsPerPound) / GramsPerOunce));

        public double PoundsOuncesToGrams(int pounds, int ounces) => pounds * GramsPerPound + ounces * GramsPerOunce;

        public string GetString(WeightUnit scale, double value) => scale switch
        {
            WeightUnit.PoundsOunces => $"{GramsToFullPounds(value)} lb {GramsToOuncesRemainder(value)} oz",
            WeightUnit.Kilograms => $"{UnitFormat.Number(GramsToKiloGrams(value), 2)} kg",
            _ => $"{UnitFormat.Number(GramsToPounds(value), 2)} lb"
        };

        /// <summary>
        /// A record weight in the user's unit, with the other system's value in brackets when
        /// displayBothUnits is set, e.g. "12 lb 8 oz (5.67 kg)". Given pounds and ounces are used as
        /// recorded instead of converting the grams.
        /// </summary>
        public string GetRecordString(WeightUnit scale, decimal grams, decimal? poundsWeight = null, decimal? ouncesWeight = null, bool displayBothUnits = true)
        {
            var metric = GetString(WeightUnit.Kilograms, (double)grams);
            var imperial = poundsWeight.HasValue || ouncesWeight.HasValue
                ? string.Format(CultureInfo.InvariantCulture, "{0:0} lb {1:0.#} oz", poundsWeight ?? 0, ouncesWeight ?? 0)
                : GetString(WeightUnit.PoundsOunces, (double)grams);

            if (scale == WeightUnit.Kilograms)
                return displayBothUnits ? $"{metric} ({imperial})" : metric;

            return displayBothUnits ? $"{imperial} ({metric})" : imperial;
        }
    }
}
