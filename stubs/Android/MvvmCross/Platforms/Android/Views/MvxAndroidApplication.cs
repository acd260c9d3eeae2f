// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidApplication, the Application of an MvvmCross app (Instance is the running one).
using Android.App;
using Android.Runtime;

namespace MvvmCross.Platforms.Android.Views;

public abstract class MvxAndroidApplication : Application
{
    protected MvxAndroidApplication()
    {
        Instance = this;
    }

    protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
        Instance = this;
    }

    public static MvxAndroidApplication Instance { get; private set; }
}
