// Stand-in for the uCrop Java library behind binding part 008 (no Android workload here): Com.Pellavex.Ucrop.UCrop.Options, the crop screen's settings.
using Android.Graphics;

namespace Com.Pellavex.Ucrop;

public partial class UCrop
{
    public class Options : Java.Lang.Object
    {
        public void WithAspectRatio(float x, float y)
        {
        }

        public void SetFreeStyleCropEnabled(bool enable)
        {
        }

        public void SetCompressionFormat(Bitmap.CompressFormat format)
        {
        }

        public void SetToolbarColor(int color)
        {
        }

        public void SetStatusBarColor(int color)
        {
        }

        public void SetToolbarWidgetColor(int color)
        {
        }
    }
}
