using System.Globalization;

namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Epoch (seconds) conversions and the date/time texts shown across the app, in the user's date and time format.
/// </summary>
public static class TimeExtensions
{
    /// <summary>
    /// Epoch seconds to a UTC date; null when the value does not make a date.
    /// </summary>
    public static DateTime? ToDateTime(this long epochSeconds)
    {
        try
        {
            return DateTimeOffset.FromUnixTimeSeconds(epochSeconds).UtcDateTime;
        }
        catch (ArgumentOutOfRangeException)
        {
            return null;
        }
    }

    /// <summary>
    /// Epoch milliseconds to a UTC date; null when the value does not make a date.
    /// </summary>
    public static DateTime? ToDateTimeUsingMilliseconds(this long epochMilliseconds)
    {
        try
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(epochMilliseconds).UtcDateTime;
        }
        catch (ArgumentOutOfRangeException)
        {
            return null;
        }
    }

    /// <summary>
    /// Epoch seconds to the device's local date.
    /// </summary>
    public static DateTime? ToDateTimeLocal(this long epochSeconds) => epochSeconds.ToDateTime()?.ToLocalTime();

    public static DateTime? ToDateTimeLocal(this long? epochSeconds) => epochSeconds?.ToDateTimeLocal();

    /// <summary>
    /// The date as epoch seconds; a Utc date is taken as it is, a Local or Unspecified one is converted to UTC first.
    /// </summary>
    public static long Epoch(this DateTime dateTime)
    {
        var utc = dateTime.Kind == DateTimeKind.Utc ? dateTime : dateTime.ToUniversalTime();
        return new DateTimeOffset(utc, TimeSpan.Zero).ToUnixTimeSeconds();
    }

    /// <summary>
    /// Relabels the kind of the date, keeping its digits (no offset conversion).
    /// </summary>
    public static DateTime ToKindWithoutConversion(this DateTime dateTime, DateTimeKind kind) => DateTime.SpecifyKind(dateTime, kind);

    public static string ToDateString(this DateTime dateTime, DateFormat dateFormat) =>
        dateTime.ToString(dateFormat == DateFormat.DDMMYY ? "dd/MM/yyyy" : "MM/dd/yyyy", CultureInfo.InvariantCulture);

    public static string ToTimeString(this DateTime dateTime, TimeFormat timeFormat) => dateTime.TimeOfDay.ToTimeString(timeFormat);

    public static string ToTimeString(this DateTimeOffset dateTime, TimeFormat timeFormat) => dateTime.TimeOfDay.ToTimeString(timeFormat);

    public static string ToTimeString(this TimeSpan time, TimeFormat timeFormat)
    {
        var dateTime = DateTime.MinValue.Add(time);
        return dateTime.ToString(timeFormat == TimeFormat.AMPM ? "h:mm tt" : "HH:mm", CultureInfo.InvariantCulture);
    }

    public static string ToTimeString(this TimeSpan? time, TimeFormat timeFormat) => time?.ToTimeString(timeFormat);

    /// <summary>
    /// How long ago an epoch (seconds) was: now, minutes, hours, days, then the date itself after a week.
    /// </summary>
    public static string TimeSinceDateTime(this long epochSeconds, DateFormat dateFormat)
    {
        var dateTime = epochSeconds.ToDateTime();
        if (dateTime == null)
        {
            return string.Empty;
        }

        var since = DateTime.UtcNow - dateTime.Value;
        if (since.TotalMinutes < 1)
        {
            return Strings.JustNow;
        }

        if (since.TotalHours < 1)
        {
            return string.Format(Strings.XMinutesAgo, (int)since.TotalMinutes);
        }

        if (since.TotalDays < 1)
        {
            return string.Format(Strings.XHoursAgo, (int)since.TotalHours);
        }

        if (since.TotalDays < 7)
        {
            return string.Format(Strings.XDaysAgo, (int)since.TotalDays);
        }

        return dateTime.Value.ToLocalTime().ToDateString(dateFormat);
    }

    /// <summary>
    /// A duration as h:mm:ss (hours counted in full, beyond a day); without hours as mm:ss unless forced.
    /// </summary>
    public static string ToTotalHoursMinSec(this TimeSpan time, bool alwaysShowHours)
    {
        var hours = (int)time.TotalHours;
        return hours > 0 || alwaysShowHours
            ? $"{hours}:{time.Minutes:00}:{time.Seconds:00}"
            : $"{time.Minutes:00}:{time.Seconds:00}";
    }

    /// <summary>
    /// A duration such as a fight time: "1h 5m 20s", leaving out the leading zero parts.
    /// </summary>
    public static string ToLongTimeString(this TimeSpan time)
    {
        var hours = (int)time.TotalHours;
        if (hours > 0)
        {
            return $"{hours}h {time.Minutes}m {time.Seconds}s";
        }

        return time.Minutes > 0 ? $"{time.Minutes}m {time.Seconds}s" : $"{time.Seconds}s";
    }

    /// <summary>
    /// A duration as a quantity of hours and minutes, e.g. "10h 25m".
    /// </summary>
    public static string ToTimeQuantityString(this TimeSpan time) => $"{(int)time.TotalHours}h {time.Minutes}m";

    /// <summary>
    /// "HH:MM" or "HH:MM:SS" to a time of day; null when the text is no time.
    /// </summary>
    public static TimeSpan? TimeSpanFromString(this string hhmm) =>
        TimeSpan.TryParseExact(hhmm, new[] { @"hh\:mm", @"hh\:mm\:ss", @"h\:mm", @"h\:mm\:ss" }, CultureInfo.InvariantCulture, out var time)
            ? time
            : null;

    /// <summary>
    /// "yyyyMMdd" (as birth dates are stored) to a date; null when empty or invalid.
    /// </summary>
    public static DateTime? ToDateFromYYYYMMDD(this string date) =>
        DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result)
            ? result
            : null;

    public static string ToYYYYMMDD(this DateTime? date) => date?.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
}
