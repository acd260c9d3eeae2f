/*
 * Holds a wind forecast's gust speed with its text and the wind direction, on top of the shared
 * ForecastCondition values, each written through SetProperty. CopyFrom takes Coordinates,
 * ConditionText, ConditionValue, ConditionValueText and DateTime plus the three wind values from
 * another WindForecast, leaving ConditionIndicator as it was on the target, and Clear nulls the
 * base and wind values.
 */
using System;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.Models.Forecast
{
	public class WindForecast : ForecastCondition, IForecastConditionCopiable
	{
		private string _gustSpeedText;
		public string GustSpeedText
		{
			get => _gustSpeedText;
			set { SetProperty(ref _gustSpeedText, value); }
		}

		private double? _gustSpeed;
		public double? GustSpeed
		{
			get => _gustSpeed;
            set { SetProperty(ref _gustSpeed, value); }
        }

		private string _windDirection;
		public string WindDirection
		{
            get => _windDirection;
            set { SetProperty(ref _windDirection, value); }
        }

        /// <summary>
        /// Null and non-WindForecast arguments throw before any field changes; a WindForecastDetail
        /// source is accepted, but its HourlyForecast is not copied.
        /// </summary>
        public void CopyFrom(IForecastCondition forecastCopyFrom)
        {
            if(forecastCopyFrom == null)
            {
                throw new ArgumentNullException(nameof(forecastCopyFrom));
            }

            if (!(forecastCopyFrom is WindForecast))
            {
                throw new ArgumentException($"{nameof(forecastCopyFrom)} is not of type {nameof(WindForecast)}");
            }

            this.Coordinates = forecastCopyFrom.Coordinates;
            this.ConditionText = forecastCopyFrom.ConditionText;
            this.ConditionValue = forecastCopyFrom.ConditionValue;
            this.ConditionValueText = forecastCopyFrom.ConditionValueText;
            this.DateTime = forecastCopyFrom.DateTime;
            GustSpeed = (forecastCopyFrom as WindForecast).GustSpeed;
            GustSpeedText = (forecastCopyFrom as WindForecast).GustSpeedText;
            WindDirection = (forecastCopyFrom as WindForecast).WindDirection;
        }

		public override void Clear()
		{
			// Base reset first, then the three wind values go back to null.
			base.Clear();

			GustSpeed = null;
            GustSpeedText = null;
            WindDirection = null;
        }
    }
}
