// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidCurrentTopActivity, the activity on top.
using Android.App;

namespace MvvmCross.Platforms.Android;

public interface IMvxAndroidCurrentTopActivity
{
    Activity Activity { get; }
}
