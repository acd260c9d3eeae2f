using System;
using System.Globalization;

using MvvmCross.Converters;

namespace RenvaRex.Droid.Utilities.ValueConverters
{
    /// <summary>
    /// Binds a distance in metres to a seek bar that moves in steps of a fixed length: the bar's
    /// value is the number of steps, and back from the bar step 0 is the minimum distance.
    /// </summary>
    public class SteppedDistanceValueConverter : MvxValueConverter<float, int>
    {
        private readonly float _stepInMeters;
        private readonly float _minDistance;

        public SteppedDistanceValueConverter(float stepInMeters, float minDistance)
        {
            _stepInMeters = stepInMeters;
            _minDistance = minDistance;
        }

        #region Protected Methods

        protected override int Convert(float value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)Math.Round(value / _stepInMeters);
        }

        protected override float ConvertBack(int value, Type targetType, object parameter, CultureInfo culture)
        {
            return value > 0 ? value * _stepInMeters : _minDistance;
        }

        #endregion
    }
}
