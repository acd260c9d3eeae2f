// Stand-in for MvvmCross's Android platform (no Android workload here): MvxSplashScreenActivity, the launcher activity that makes sure the setup ran and, once resumed, starts the app's IMvxAppStart.
using Android.OS;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

/// <summary>
/// OnCreate makes sure the setup ran and shows the splash layout (when one is given); the first
/// OnResume runs RunAppStart, which starts IMvxAppStart (and returns when the first view model
/// is shown) unless the app has started already.
/// </summary>
public abstract class MvxSplashScreenActivity : MvxActivity
{
    private readonly int _resourceId;
    private Bundle _bundle;
    private bool _appStartRun;

    protected MvxSplashScreenActivity(int resourceId = 0)
    {
        _resourceId = resourceId;
    }

    protected MvxSplashScreenActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    protected override void OnCreate(Bundle bundle)
    {
        MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
        base.OnCreate(bundle);
        _bundle = bundle;
        if (_resourceId != 0)
        {
            SetContentView(_resourceId);
        }
    }

    protected override void OnResume()
    {
        base.OnResume();
        if (_appStartRun)
        {
            return;
        }

        _appStartRun = true;
        RunAppStart(_bundle);
    }

    protected virtual void RunAppStart(Bundle bundle)
    {
        if (Mvx.IoCProvider.TryResolve(out IMvxAppStart appStart) && !appStart.IsStarted)
        {
            appStart.Start(GetAppStartHint(bundle));
        }
    }

    protected virtual object GetAppStartHint(object hint = null) => hint;
}
