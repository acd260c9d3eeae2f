// Stand-in for Mono.Android (no Android workload here): Android.Graphics.BitmapFactory.Options; a decode fills OutWidth and OutHeight.

namespace Android.Graphics;

public partial class BitmapFactory
{
    public class Options : Java.Lang.Object
    {
        public bool InJustDecodeBounds { get; set; }

        public int InSampleSize { get; set; }

        public bool InScaled { get; set; }

        public bool InMutable { get; set; }

        public Bitmap.Config InPreferredConfig { get; set; }

        public int InDensity { get; set; }

        public int InTargetDensity { get; set; }

        public Bitmap InBitmap { get; set; }

        public int OutWidth { get; internal set; }

        public int OutHeight { get; internal set; }
    }
}
