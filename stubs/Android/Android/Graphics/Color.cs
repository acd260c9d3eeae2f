// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Color, an ARGB colour value.
using System.Globalization;

namespace Android.Graphics;

public struct Color
{
    readonly int _argb;

    public Color(int argb)
    {
        _argb = argb;
    }

    public Color(byte r, byte g, byte b)
        : this(r, g, b, 255)
    {
    }

    public Color(byte r, byte g, byte b, byte a)
    {
        _argb = (a << 24) | (r << 16) | (g << 8) | b;
    }

    public Color(int r, int g, int b)
        : this((byte)r, (byte)g, (byte)b)
    {
    }

    public static Color Transparent => new(0);

    public static Color Black => new(unchecked((int)0xFF000000));

    public static Color White => new(unchecked((int)0xFFFFFFFF));

    public static Color Red => new(unchecked((int)0xFFFF0000));

    public static Color Yellow => new(unchecked((int)0xFFFFFF00));

    public static Color Brown => new(unchecked((int)0xFFA52A2A));

    public byte A => (byte)(_argb >> 24);

    public byte R => (byte)(_argb >> 16);

    public byte G => (byte)(_argb >> 8);

    public byte B => (byte)_argb;

    public int ToArgb() => _argb;

    public static Color Argb(int alpha, int red, int green, int blue) => new((byte)red, (byte)green, (byte)blue, (byte)alpha);

    public static Color Rgb(int red, int green, int blue) => new((byte)red, (byte)green, (byte)blue);

    public static int GetAlphaComponent(int color) => (color >> 24) & 0xFF;

    public static int GetRedComponent(int color) => (color >> 16) & 0xFF;

    public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;

    public static int GetBlueComponent(int color) => color & 0xFF;

    /// <summary>"#RRGGBB" or "#AARRGGBB", as Android reads them; anything else throws, as it does there.</summary>
    public static Color ParseColor(string colorString)
    {
        if (colorString != null && colorString.StartsWith('#') && (colorString.Length == 7 || colorString.Length == 9)
            && uint.TryParse(colorString.AsSpan(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
        // Android also accepts colour names such as red or navy, but here any name reaches this
        // throw.
        throw new ArgumentException("Unknown color");
    }

    public static implicit operator int(Color color) => color._argb;

    public override string ToString() => $"Color [A={A}, R={R}, G={G}, B={B}]";
}
