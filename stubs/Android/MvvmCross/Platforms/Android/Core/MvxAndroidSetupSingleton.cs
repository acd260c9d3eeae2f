// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidSetupSingleton, which creates the registered setup for the application context and runs it once.
using Android.Content;
using MvvmCross.Core;

namespace MvvmCross.Platforms.Android.Core;

/// <summary>
/// EnsureSingletonAvailable(context).EnsureInitialized() runs the setup registered with
/// MvxSetup.RegisterSetupType (by MvxAndroidApplication&lt;TSetup, TApp&gt;) once per process.
/// </summary>
public class MvxAndroidSetupSingleton : MvxSetupSingleton
{
    private Context _applicationContext;

    public MvxAndroidSetupSingleton()
    {
    }

    public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
    {
        var singleton = GetOrCreateSetup<MvxAndroidSetupSingleton>();
        singleton._applicationContext ??= applicationContext;
        return singleton;
    }

    protected override void CreateSetup()
    {
        base.CreateSetup();
        (Setup as MvxAndroidSetup)?.PlatformInitialize(_applicationContext ?? global::Android.App.Application.Context);
    }
}
