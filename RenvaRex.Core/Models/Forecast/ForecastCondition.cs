/*
 * Base model for one forecast condition: a numeric reading with its formatted text, a trend
 * indicator and description, plus the coordinate, time and source it applies to. Every setter goes
 * through SetProperty, so bound views get a change notification whenever a field takes a new
 * value. Clear resets these fields and is virtual; subclasses call it first and then reset their
 * own fields, leaving the object ready to be filled again.
 */
using System;

namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Base of the forecast conditions: the shared value, texts, place, time and source, each
    /// notifying bound views on change.
    /// </summary>
    public class ForecastCondition : MvxNotifyPropertyChanged, IForecastCondition
    {
        /// <summary>
        /// Null means no reading is available; ConditionValueText is set on its own and is never
        /// derived from this value.
        /// </summary>
        private double? _conditionValue;
        public double? ConditionValue
        {
            get => _conditionValue;
            set { SetProperty(ref _conditionValue, value); }
        }

        private string _conditionValueText;
        public string ConditionValueText
        {
            get => _conditionValueText;
            set { SetProperty(ref _conditionValueText, value); }
        }

        private string _conditionIndicator;
        public string ConditionIndicator
        {
            get => _conditionIndicator;
            set { SetProperty(ref _conditionIndicator, value); }
        }

        private string _conditionText;
        public string ConditionText
        {
            get => _conditionText;
            set { SetProperty(ref _conditionText, value); }
        }

        private Coordinate _coordinates;
        public Coordinate Coordinates
        {
            get => _coordinates;
            set { SetProperty(ref _coordinates, value); }
        }

        private DateTimeOffset _dateTime;
        public DateTimeOffset DateTime
        {
            get => _dateTime;
            set { SetProperty(ref _dateTime, value); }
        }

        private ForecastSource _dataSource;
        public ForecastSource DataSource
        {
            get => _dataSource;
            set { SetProperty(ref _dataSource, value); }
        }

        /// <summary>
        /// Resets every shared field so the object can be filled again.
        /// </summary>
        public virtual void Clear()
        {
            ConditionValue = null;
            ConditionValueText = null;
            ConditionIndicator = null;
            ConditionText = null;
            Coordinates = null;
            // DateTimeOffset cannot be null, so Clear restores default (DateTimeOffset.MinValue)
            // instead.
            DateTime = default;
            DataSource = null;
        }
    }
}
