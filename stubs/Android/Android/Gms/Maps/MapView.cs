// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.MapView, a plain frame: there is no map, so GetMapAsync never calls back.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Gms.Maps;

public class MapView : FrameLayout
{
    public MapView(Context context)
        : base(context)
    {
    }

    public MapView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public MapView(Context context, GoogleMapOptions options)
        : base(context)
    {
    }

    public MapView(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
    }

    protected MapView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public void GetMapAsync(IOnMapReadyCallback callback)
    {
    }

    public void OnCreate(Bundle savedInstanceState)
    {
    }

    public void OnResume()
    {
    }
}
