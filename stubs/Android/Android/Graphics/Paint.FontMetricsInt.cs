// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Paint.FontMetricsInt, a font's line measures.

namespace Android.Graphics;

public partial class Paint
{
    public class FontMetricsInt : Java.Lang.Object
    {
        public int Top;

        public int Ascent;

        public int Descent;

        public int Bottom;
    }
}
