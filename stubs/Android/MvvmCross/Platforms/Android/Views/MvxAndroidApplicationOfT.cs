// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidApplication<TMvxAndroidSetup, TApplication>, which registers its setup type when made.
using Android.Runtime;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
    where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
    where TApplication : class, IMvxApplication, new()
{
    protected MvxAndroidApplication()
    {
        RegisterSetup();
    }

    protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
        RegisterSetup();
    }

    protected virtual void RegisterSetup()
    {
        MvxSetup.RegisterSetupType<TMvxAndroidSetup>();
    }
}
