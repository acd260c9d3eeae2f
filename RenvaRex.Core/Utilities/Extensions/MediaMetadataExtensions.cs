using System.Globalization;
using System.Text.RegularExpressions;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Reads the date and place texts stored in photo (EXIF) and video metadata.
/// </summary>
public static class MediaMetadataExtensions
{
    private static readonly Regex Iso6709 = new Regex(@"^([+-]\d+(?:\.\d+)?)([+-]\d+(?:\.\d+)?)");

    /// <summary>
    /// An EXIF date such as "2023:05:15 10:15:30", in the camera's local time (Kind Unspecified);
    /// null when the text is no such date.
    /// </summary>
    public static DateTime? DateTimeFromEXIF(this string value)
    {
        return DateTime.TryParseExact(value?.Trim(), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            ? date
            : null;
    }

    /// <summary>
    /// A video's creation date such as "20230515T101530.000Z", as a UTC date; null when the text
    /// is no such date.
    /// </summary>
    public static DateTime? DateTimeFromVideo(this string value)
    {
        var formats = new[] { "yyyyMMdd'T'HHmmss.fff'Z'", "yyyyMMdd'T'HHmmss'Z'", "yyyyMMdd'T'HHmmss.fff", "yyyyMMdd'T'HHmmss" };
        return DateTime.TryParseExact(value?.Trim(), formats, CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date)
            ? date
            : null;
    }

    /// <summary>
    /// A video's place in ISO 6709 form such as "+37.4219-122.0840/"; null when the text holds
    /// no latitude and longitude.
    /// </summary>
    public static Coordinate LocationFromVideo(this string value)
    {
        var match = Iso6709.Match(value?.Trim() ?? string.Empty);
        if (!match.Success)
            return null;

        return new Coordinate(
            double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
            double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture));
    }
}
