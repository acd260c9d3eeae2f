// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Paint, drawing settings that are kept (nothing is drawn here).

namespace Android.Graphics;

public partial class Paint : Java.Lang.Object
{
    public Paint()
    {
    }

    public Paint(PaintFlags flags)
    {
        Flags = flags;
    }

    public PaintFlags Flags { get; set; }

    public bool AntiAlias
    {
        get => Flags.HasFlag(PaintFlags.AntiAlias);
        set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias;
    }

    public bool Dither { get; set; }

    public bool UnderlineText { get; set; }

    public Color Color { get; set; }

    public float StrokeWidth { get; set; }

    public Cap StrokeCap { get; set; }

    public float TextSize { get; set; }

    /// <summary>
    /// Ignores the style, unlike Android, which stores it for drawing.
    /// </summary>
    public void SetStyle(Style style)
    {
    }

    public Shader SetShader(Shader shader) => shader;

    public Xfermode SetXfermode(Xfermode xfermode) => xfermode;

    public Typeface SetTypeface(Typeface typeface) => typeface;

    /// <summary>No fonts here: text measures nothing.</summary>
    public float MeasureText(Java.Lang.ICharSequence text, int start, int end) => 0;

    public float MeasureText(string text) => 0;

    /// <summary>
    /// All-zero metrics here; Android reports the font's own.
    /// </summary>
    public FontMetricsInt GetFontMetricsInt() => new();
}
