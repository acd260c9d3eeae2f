/*
 * Waves forecast model that extends the shared condition with swell height, wave direction and
 * period; the numeric readings are each paired with their own display text. Setters notify bound
 * views, and Clear resets these fields after the base fields.
 */
namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Wave height in the base value, plus swell height, wave direction and period.
    /// </summary>
    public class WavesForecast : ForecastCondition
    {
        private double? _swellHeight;
        public double? SwellHeight
        {
            get => _swellHeight;
            set { SetProperty(ref _swellHeight, value); }
        }

        private string _swellHeightText;
        public string SwellHeightText
        {
            get => _swellHeightText;
            set { SetProperty(ref _swellHeightText, value); }
        }

        /// <summary>
        /// Direction is kept only as a string, with no numeric value and no separate text.
        /// </summary>
        private string _wavesDirection;
        public string WavesDirection
        {
            get => _wavesDirection;
            set { SetProperty(ref _wavesDirection, value); }
        }

        /// <summary>
        /// Period is nullable, and its text lives in PeriodText, which must be set along with it.
        /// </summary>
        private double? _period;
        public double? Period
        {
            get => _period;
            set { SetProperty(ref _period, value); }
        }

        private string _periodText;
        public string PeriodText
        {
            get => _periodText;
            set { SetProperty(ref _periodText, value); }
        }

        public override void Clear()
        {
            base.Clear();

            SwellHeight = null;
            SwellHeightText = null;
            WavesDirection = null;
            Period = null;
            PeriodText = null;
        }
    }
}
