// Stand-in for MvvmCross's Android platform (no Android workload here): MvxStartActivity, a launcher activity that runs the setup and then the app's IMvxAppStart.
using Android.Runtime;

namespace MvvmCross.Platforms.Android.Views;

public abstract class MvxStartActivity : MvxSplashScreenActivity
{
    protected MvxStartActivity(int resourceId = 0)
        : base(resourceId)
    {
    }

    protected MvxStartActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
