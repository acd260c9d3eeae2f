/*
 * Turns forecast data into the values and texts that forecast cards show: the current measure,
 * fish activity windows, weather and sun indicators, moon phase and tides. Most time decisions
 * compare against GetLocationNow, so measure, sun and activity dates are expected in the
 * location's wall-clock time. The tide methods instead take their reference moment from the
 * caller. Shown times use the time format from preferences or the one passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.Forecast
{
    /// <summary>
    /// Measure dates are the forecast location's local times (no offset of their own); "now" at the
    /// location is the UTC clock shifted by the forecast's offset in hours.
    /// </summary>
    public class ForecastHelper : IForecastHelper
    {
        private readonly IPreferences _preferences;

        public ForecastHelper(IPreferences preferences)
        {
            _preferences = preferences;
        }

        /// <summary>
        /// Falls back to 24-hour when preferences or their time format are not set.
        /// </summary>
        private TimeFormat UserTimeFormat => _preferences.UserPreferences?.TimeFormat?.Id ?? TimeFormat.TwentyFourHour;

        public DateTime GetLocationNow(float dateTimeOffset)
        {
            // Example: with an offset of -5.5 at 12:00 UTC this gives 06:30. AddHours takes
            // fractions, so half-hour offsets work. The Unspecified kind keeps comparisons with
            // measure dates plain wall-clock comparisons.
            return DateTime.SpecifyKind(DateTime.UtcNow.AddHours(dateTimeOffset), DateTimeKind.Unspecified);
        }

        public Measure GetClosestToNowMeasure(IList<Measure> measures, float dateTimeOffset)
        {
            if (measures == null || measures.Count == 0)
                return null;

            // Ordering by absolute tick distance makes a measure an hour before now and one an
            // hour after equally close. OrderBy is stable, so the earlier one in the list wins the
            // tie. Null entries sort last.
            var now = GetLocationNow(dateTimeOffset);
            // Measures without a date can only be picked when no measure has one.
            return measures
                .OrderBy(m => m?.Date.HasValue == true ? Math.Abs((m.Date.Value - now).Ticks) : long.MaxValue)
                .FirstOrDefault();
        }

        public bool IsNowMeasure(DateTime? measureDate, float dateTimeOffset)
        {
            if (!measureDate.HasValue)
                return false;

            var now = GetLocationNow(dateTimeOffset);
            // Minutes are ignored: at 14:59 a measure dated 14:00 is current, and one dated 15:00
            // is not.
            return measureDate.Value.Date == now.Date && measureDate.Value.Hour == now.Hour;
        }

        public string GetMeasureTimeString(DateTime? measureDate, float dateTimeOffset)
        {
            if (!measureDate.HasValue)
                return string.Empty;

            return IsNowMeasure(measureDate, dateTimeOffset) ? "Now" : measureDate.Value.ToTimeString(UserTimeFormat);
        }

        public bool IsHourOfFishActivityExact(DateTime dateTime, DateTime? firstStart, DateTime? firstEnd, DateTime? secondStart, DateTime? secondEnd)
        {
            // A window counts only when both of its ends are set. The end is exclusive, so a
            // 05:00-07:00 window holds 06:59 but not 07:00.
            return IsInWindow(dateTime, firstStart, firstEnd) || IsInWindow(dateTime, secondStart, secondEnd);

            static bool IsInWindow(DateTime time, DateTime? start, DateTime? end) =>
                start.HasValue && end.HasValue && time >= start.Value && time < end.Value;
        }

        public bool IsHourOfFishActivity(DateTime dateTime, DateTime? firstStart, DateTime? firstEnd, DateTime? secondStart, DateTime? secondEnd)
        {
            // Rounds down to the hour, so 14:37 gives 14:00 to 15:00. The comparisons are strict,
            // so a window that ends at exactly 14:00, or starts at 15:00, does not overlap.
            var hourStart = dateTime.Date.AddHours(dateTime.Hour);
            var hourEnd = hourStart.AddHours(1);
            return Overlaps(firstStart, firstEnd) || Overlaps(secondStart, secondEnd);

            bool Overlaps(DateTime? start, DateTime? end) =>
                start.HasValue && end.HasValue && start.Value < hourEnd && end.Value > hourStart;
        }

        /// <summary>
        /// Green from half the possible activity up, red below.
        /// </summary>
        public string GetFishForecastConditionIndicator(double value)
        {
            return value >= 0.5 ? "dropgreen" : "dropred";
        }

        public string GetFishForecastConditionText(bool isMinorActivity, bool isMajorActivity)
        {
            // Major wins when both flags are set.
            if (isMajorActivity)
                return "Major Activity";

            return isMinorActivity ? "Minor Activity" : Strings.NoActivity;
        }

        public string GetFishForecastMinorActivity(DateTime start, DateTime end, TimeFormat timeFormat)
        {
            return $"{start.ToTimeString(timeFormat)} - {end.ToTimeString(timeFormat)}";
        }

        public string GetFishForecastMajorActivity(DateTime start, DateTime end, TimeFormat timeFormat)
        {
            return $"{start.ToTimeString(timeFormat)} - {end.ToTimeString(timeFormat)}";
        }

        /// <summary>
        /// The condition code with a day or night suffix, e.g. "weather_113_day"; night runs from
        /// 18:00 to 6:00.
        /// </summary>
        public string GetWeatherForecastConditionIndicator(double weatherCode, int hour)
        {
            // The code is truncated by the cast, so 113.0 and 113.9 give the same image name; hour
            // 6 counts as day and hour 18 as night.
            var partOfDay = hour >= 6 && hour < 18 ? "day" : "night";
            return $"weather_{(int)weatherCode}_{partOfDay}";
        }

        public TimeSpan GetRemainingDaylightTime(DateTime sunrise, DateTime sunset, float dateTimeOffset)
        {
            var now = GetLocationNow(dateTimeOffset);
            // Example: with sunrise 06:00 and sunset 20:00, now 15:00 leaves 5h, while now 04:00
            // leaves the full 14h.
            if (now >= sunset)
                return TimeSpan.Zero;

            // Before sunrise the whole day is still ahead.
            return sunset - (now > sunrise ? now : sunrise);
        }

        public string GetSunForecastConditionText(DateTime date, DateTime sunrise, float dateTimeOffset)
        {
            var now = GetLocationNow(dateTimeOffset);
            // Only now against sunrise decides the text, so even after sunset it reads "Daylight
            // remaining".
            return now < sunrise ? "Daylight ahead" : "Daylight remaining";
        }

        public string GetNextSunPhaseText(float dateTimeOffset, DateTime? astronomicalDawn, DateTime? nauticalDawn, DateTime? civilDawn,
            DateTime? sunrise, DateTime? highNoon, DateTime? sunset, DateTime? civilDusk, DateTime? nauticalDusk, DateTime? astronomicalDusk)
        {
            // The phases are listed in the day's order, and picking the first one after now as the
            // next phase relies on the times rising in that order.
            var phases = new (string Name, DateTime? Time)[]
            {
                ("Astronomical Dawn", astronomicalDawn),
                ("Nautical Dawn", nauticalDawn),
                ("Civil Dawn", civilDawn),
                (Strings.Catch_Sunrise, sunrise),
                ("High Noon", highNoon),
                (Strings.Catch_Sunset, sunset),
                ("Civil Dusk", civilDusk),
                ("Nautical Dusk", nauticalDusk),
                ("Astronomical Dusk", astronomicalDusk),
            };

            var now = GetLocationNow(dateTimeOffset);
            // When no phase is left, FirstOrDefault gives a default tuple whose Time is null,
            // which is why HasValue is checked.
            var next = phases.FirstOrDefault(p => p.Time.HasValue && p.Time.Value > now);
            return next.Time.HasValue ? $"{next.Name} at {next.Time.Value.ToTimeString(UserTimeFormat)}" : string.Empty;
        }

        /// <summary>
        /// The MoonPhase whose range holds the value; values outside 0..1 are wrapped into it.
        /// </summary>
        public string GetMoonPhaseFromNumber(double phase)
        {
            // The remainder keeps the sign of the value, so -0.25 gives -0.25, which is then
            // shifted to 0.75; 1.0 wraps to 0.
            var value = phase % 1;
            if (value < 0)
                value += 1;

            // Each member's EnumRange is half-open, from Min up to but not including Max. Members
            // without that attribute are skipped, and the first match in enum order wins.
            foreach (var moonPhase in Enum.GetValues<MoonPhase>())
            {
                var range = typeof(MoonPhase).GetField(moonPhase.ToString())?
                    .GetCustomAttributes(typeof(Attributes.EnumRangeAttribute), false)
                    .OfType<Attributes.EnumRangeAttribute>()
                    .FirstOrDefault();

                if (range != null && value >= range.Min && value < range.Max)
                    return moonPhase.GetEnumDisplay();
            }

            // New moon is the fallback when no range holds the value.
            return MoonPhase.NewMoon.GetEnumDisplay();
        }

        public int GetDaysDistance(DateTime from, DateTime to)
        {
            // Only the dates count, so 23:00 to 01:00 the next day is 1 day; the result is
            // negative when to is earlier.
            return (int)(to.Date - from.Date).TotalDays;
        }

        public string GetHighOrLowTideText(string heightText, DateTimeOffset dateTime, TimeFormat timeFormat)
        {
            return $"{heightText} at {dateTime.ToTimeString(timeFormat)}";
        }

        /// <summary>
        /// Rising towards the next high tide or falling towards the next low tide, with its time.
        /// </summary>
        public string GetNextTideText(IEnumerable<TideOcillation> tides, DateTimeOffset dateTime)
        {
            // Only tides strictly after the moment count as next, while GetPrevTideText takes
            // tides at or before it, so a tide at exactly that moment counts as the previous one.
            var next = tides?.Where(t => t.DateTime > dateTime).OrderBy(t => t.DateTime).FirstOrDefault();
            if (next == null)
                return string.Empty;

            // Heading towards a high tide means the water is rising.
            var direction = IsHighTide(next) ? "Rising" : "Falling";
            return $"{direction} until {next.DateTime.ToTimeString(UserTimeFormat)}";
        }

        public string GetPrevTideText(IEnumerable<TideOcillation> tides, DateTimeOffset dateTime)
        {
            var previous = tides?.Where(t => t.DateTime <= dateTime).OrderByDescending(t => t.DateTime).FirstOrDefault();
            if (previous == null)
                return string.Empty;

            var tide = IsHighTide(previous) ? "High tide" : "Low tide";
            return $"{tide} at {previous.DateTime.ToTimeString(UserTimeFormat)}";
        }

        /// <summary>
        /// Any type text starting with H, in either case, is high; anything else, null included, is
        /// low.
        /// </summary>
        private static bool IsHighTide(TideOcillation tide) =>
            tide.TideType?.StartsWith("H", StringComparison.OrdinalIgnoreCase) == true;
    }
}
