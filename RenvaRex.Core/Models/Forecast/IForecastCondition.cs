/*
 * One forecast reading: a nullable numeric value with its text forms, coordinates, time and
 * source, plus a Clear method. The copiable variant can also take its values from another
 * condition.
 */
namespace RenvaRex.Core.Models.Forecast
{
    using System;

    public interface IForecastCondition
    {
        double? ConditionValue { get; set; }

        string ConditionValueText { get; set; }

        string ConditionIndicator { get; }

        string ConditionText { get; set; }

        Coordinate Coordinates { get; set; }

        DateTimeOffset DateTime { get; set; }

        ForecastSource DataSource { get; set;  }

        void Clear();
    }

    public interface IForecastConditionCopiable : IForecastCondition
    {
        public void CopyFrom(IForecastCondition forecastCopyFrom);
    }
}
