// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidViewDispatcher, the view dispatcher around the Android presenter (actions run inline: the calling thread is the UI thread here).
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views;

public class MvxAndroidViewDispatcher : MvxViewDispatcher
{
    public MvxAndroidViewDispatcher(IMvxAndroidViewPresenter presenter)
        : base(presenter)
    {
    }
}
