// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidViewPresenter.
using MvvmCross.Presenters;

namespace MvvmCross.Platforms.Android.Presenters;

public interface IMvxAndroidViewPresenter : IMvxViewPresenter
{
}
