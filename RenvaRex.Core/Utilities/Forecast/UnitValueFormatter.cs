/*
 * Formats a float with up to three decimals plus its unit, with no space before "%".
 */
namespace RenvaRex.Core.Utilities.Forecast
{
    public class UnitValueFormatter
    {
        public string Unit { get; set; }

        public string GetFormattedValue(float value)
        {
            var space = Unit == "%" ? "" : " ";
            return $"{value:0.###}{space}{Unit}";
        }
    }
}
