// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidSetup<TApplication>, the setup whose app (IMvxApplication) is TApplication.
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core;

public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
{
    protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => iocProvider.IoCConstruct<TApplication>();
}
