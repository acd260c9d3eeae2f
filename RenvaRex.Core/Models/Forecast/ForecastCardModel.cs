/*
 * Holds one forecast reading for display as a card: the condition value and its texts, where and
 * when it was measured, and its data status and source.
 */
using System;
using RenvaRex.Core.Enums;
using MvvmCross;
using MvvmCross.Plugin.Color;

namespace RenvaRex.Core.Models.Forecast
{
    public class ForecastCardModel : IForecastCondition, IForecastCardModel
    {
        public string Title { get; set; }
        public ForecastType Type { get; set; }
        public double? ConditionValue { get; set; }
        public string ConditionValueText { get; set; }
        public string ConditionIndicator { get; set; }
        public string ConditionText { get; set; }
        public Coordinate Coordinates { get; set; }
        public DateTimeOffset DateTime { get; set; }
        public ForecastDataStatus DataStatus { get; set; }
        public ForecastSource DataSource { get; set; }
        public bool IsNow { get; set; }
        public string MeasureTimeText { get; set; }
        /// <summary>
        /// Resets only the title and condition fields; type, coordinates, time, status, source,
        /// IsNow and MeasureTimeText keep their values.
        /// </summary>
        public void Clear()
        {
            Title = null;
            ConditionValue = null;
            ConditionValueText = null;
            ConditionIndicator = null;
            ConditionText = null;
        }
    }
}
