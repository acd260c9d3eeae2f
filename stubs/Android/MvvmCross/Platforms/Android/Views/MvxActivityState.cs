// Stand-in for MvvmCross's Android platform (no Android workload here): MvxActivityState, the lifecycle step an activity reported.
namespace MvvmCross.Platforms.Android.Views;

public enum MvxActivityState
{
    Created,
    Started,
    Restarted,
    Resumed,
    Paused,
    Stopped,
    Destroyed,
    NewIntent,
    SaveInstanceState,
    ConfigurationChanged
}
