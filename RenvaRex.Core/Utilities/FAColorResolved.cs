using System.Globalization;

namespace RenvaRex.Core.Utilities;

/// <summary>
/// A colour with known channel values (0-255), with an optional variant for dark mode.
/// </summary>
public sealed record FAColorResolved(int A, int R, int G, int B) : FAColor
{
    /// <summary>
    /// Used in dark mode; null means the same colour in both modes.
    /// </summary>
    public FAColorResolved Dark { get; init; }

    /// <summary>
    /// Opaque colour.
    /// </summary>
    public static FAColorResolved FromRGB(int r, int g, int b) => new(255, r, g, b);

    /// <summary>
    /// Reads hex digits "RRGGBB" or "AARRGGBB", with or without a leading '#'; six digits give an
    /// opaque colour.
    /// </summary>
    public static FAColorResolved ParseARGB(string hex)
    {
        var digits = hex.TrimStart('#');
        var value = uint.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return digits.Length switch
        {
            6 => new(255, (int)(value >> 16) & 0xFF, (int)(value >> 8) & 0xFF, (int)value & 0xFF),
            8 => new((int)(value >> 24) & 0xFF, (int)(value >> 16) & 0xFF, (int)(value >> 8) & 0xFF, (int)value & 0xFF),
            _ => throw new FormatException($"'{hex}' is not an RRGGBB or AARRGGBB colour")
        };
    }

    /// <summary>
    /// This colour with an opaque dark-mode variant.
    /// </summary>
    public FAColorResolved WithDarkVariation(int r, int g, int b) => this with { Dark = FromRGB(r, g, b) };
}
