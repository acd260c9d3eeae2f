using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Utilities.Forecast
{
    /// <summary>
    /// Time and text helpers for forecast cards. Offsets are the forecast location's UTC offset in
    /// hours, as the forecast reports it; "now" is the current time at that location.
    /// </summary>
    public interface IForecastHelper
    {
        /// <summary>
        /// The measure whose date is closest to now at the location; null for an empty list.
        /// </summary>
        Measure GetClosestToNowMeasure(IList<Measure> measures, float dateTimeOffset);

        /// <summary>
        /// Whether the measure date falls in the current hour at the location.
        /// </summary>
        bool IsNowMeasure(DateTime? measureDate, float dateTimeOffset);

        /// <summary>
        /// "Now" for a current measure, otherwise the measure's time at the location.
        /// </summary>
        string GetMeasureTimeString(DateTime? measureDate, float dateTimeOffset);

        /// <summary>
        /// The current date and time at the location.
        /// </summary>
        DateTime GetLocationNow(float dateTimeOffset);

        /// <summary>
        /// Whether dateTime lies in one of the two activity windows (start inclusive, end exclusive).
        /// </summary>
        bool IsHourOfFishActivityExact(DateTime dateTime, DateTime? firstStart, DateTime? firstEnd, DateTime? secondStart, DateTime? secondEnd);

        /// <summary>
        /// Whether the hour of dateTime overlaps one of the two activity windows.
        /// </summary>
        bool IsHourOfFishActivity(DateTime dateTime, DateTime? firstStart, DateTime? firstEnd, DateTime? secondStart, DateTime? secondEnd);

        /// <summary>
        /// Indicator image name for a fish activity value between 0 and 1.
        /// </summary>
        string GetFishForecastConditionIndicator(double value);

        string GetFishForecastConditionText(bool isMinorActivity, bool isMajorActivity);

        string GetFishForecastMinorActivity(DateTime start, DateTime end, TimeFormat timeFormat);

        string GetFishForecastMajorActivity(DateTime start, DateTime end, TimeFormat timeFormat);

        /// <summary>
        /// Indicator image name for a weather condition code at the given hour (day or night icon).
        /// </summary>
        string GetWeatherForecastConditionIndicator(double weatherCode, int hour);

        /// <summary>
        /// Daylight left from now at the location until sunset; zero after sunset.
        /// </summary>
        TimeSpan GetRemainingDaylightTime(DateTime sunrise, DateTime sunset, float dateTimeOffset);

        string GetSunForecastConditionText(DateTime date, DateTime sunrise, float dateTimeOffset);

        /// <summary>
        /// Names the next of the day's sun phases after now at the location; phases without a time
        /// are skipped.
        /// </summary>
        string GetNextSunPhaseText(float dateTimeOffset, DateTime? astronomicalDawn, DateTime? nauticalDawn, DateTime? civilDawn,
            DateTime? sunrise, DateTime? highNoon, DateTime? sunset, DateTime? civilDusk, DateTime? nauticalDusk, DateTime? astronomicalDusk);

        /// <summary>
        /// Moon phase name for a phase value (0 and 1 new moon, 0.5 full moon).
        /// </summary>
        string GetMoonPhaseFromNumber(double phase);

        /// <summary>
        /// Whole days from one date to the other.
        /// </summary>
        int GetDaysDistance(DateTime from, DateTime to);

        /// <summary>
        /// "High" or "Low" tide with its height and time.
        /// </summary>
        string GetHighOrLowTideText(string heightText, DateTimeOffset dateTime, TimeFormat timeFormat);

        string GetNextTideText(IEnumerable<TideOcillation> tides, DateTimeOffset dateTime);

        string GetPrevTideText(IEnumerable<TideOcillation> tides, DateTimeOffset dateTime);
    }
}
