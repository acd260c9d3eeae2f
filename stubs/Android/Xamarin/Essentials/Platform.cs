// Stand-in for Xamarin.Essentials' Android platform part (the package's netstandard build has no Platform class): Xamarin.Essentials.Platform; Init has nothing to set up here.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials;

public static class Platform
{
    public static void Init(Activity activity, Bundle bundle)
    {
    }
}
