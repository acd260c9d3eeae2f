/*
 * Wraps a unit formatter as a chart axis formatter, forwarding Unit and each label request to it.
 */
using RenvaRex.Core.Utilities.Forecast;
using MikePhil.Charting.Formatter;

namespace RenvaRex.Droid.Views.Forecast.Controls.Formatters
{
    public class ChartAxisUnitValueFormatter : ValueFormatter
    {
        private UnitValueFormatter _unitValueFormatter = new UnitValueFormatter();

        public string Unit
        {
            get => _unitValueFormatter.Unit;
            set => _unitValueFormatter.Unit = value;
        }

        public override string GetFormattedValue(float value)
        {
            // Every label gets four trailing spaces appended to the shared formatter's text.
            return _unitValueFormatter.GetFormattedValue(value) + "    ";
        }
    }
}
