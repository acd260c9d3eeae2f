namespace RenvaRex.Core.Utilities.Extensions;

/// <summary>
/// Text helpers for building request values.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Null for a null or empty text, otherwise the text itself.
    /// </summary>
    public static string NullIfEmpty(this string value) => string.IsNullOrEmpty(value) ? null : value;

    /// <summary>
    /// True when the text holds every term, ignoring case under the given culture; a null text
    /// holds none.
    /// </summary>
    public static bool ContainsAll(this string value, IEnumerable<string> terms, System.Globalization.CultureInfo culture)
        => value != null && terms.All(t => culture.CompareInfo.IndexOf(value, t, System.Globalization.CompareOptions.IgnoreCase) >= 0);
}
