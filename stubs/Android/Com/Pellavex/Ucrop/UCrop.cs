// Stand-in for the uCrop Java library behind binding part 008 (no Android workload here): Com.Pellavex.Ucrop.UCrop. There is no crop screen here: starting one does nothing, so no crop result ever comes back; the result readers read a result intent as uCrop writes it.
using Android.App;
using Android.Content;
using Uri = Android.Net.Uri;

namespace Com.Pellavex.Ucrop;

public partial class UCrop : Java.Lang.Object
{
    public const int RequestCrop = 69;

    const string ExtraPrefix = "com.pellavex.ucrop";
    const string ExtraOutputUri = ExtraPrefix + ".OutputUri";
    const string ExtraOutputImageWidth = ExtraPrefix + ".ImageWidth";
    const string ExtraOutputImageHeight = ExtraPrefix + ".ImageHeight";
    const string ExtraError = ExtraPrefix + ".Error";

    UCrop()
    {
    }

    public static UCrop Of(Uri source, Uri destination) => new UCrop();

    public UCrop WithOptions(Options options) => this;

    public void Start(Activity activity)
    {
    }

    public static Uri GetOutput(Intent intent) => intent.GetParcelableExtra(ExtraOutputUri) as Uri;

    public static int GetOutputImageWidth(Intent intent) => intent.GetIntExtra(ExtraOutputImageWidth, -1);

    public static int GetOutputImageHeight(Intent intent) => intent.GetIntExtra(ExtraOutputImageHeight, -1);

    public static Java.Lang.Throwable GetError(Intent result) => new Java.Lang.Throwable(result.GetStringExtra(ExtraError));
}
