// Stand-in for Mono.Android (no Android workload here): the activity manager of the stand-in host. It makes the activity an intent names (or whose intent filter takes it), runs its lifecycle (pausing and stopping the one below), keeps the back stack, and hands a finished activity's result to the activity that started it for a result. A host starts the launcher activity with Start(Application.Context, new Intent(Application.Context, launcherType), -1).
using System.Reflection;
using Android.Content;

namespace Android.App;

public static class ActivityHost
{
    static readonly List<(Activity Activity, Activity Caller, int RequestCode)> _stack = new();
    static int _process;

    /// <summary>Whether the activity ran in a process that has ended (ActivityHost.Reset).</summary>
    internal static bool HasEnded(Activity activity) => activity.Process != _process;

    /// <summary>The activity on top of the back stack, or null.</summary>
    public static Activity Top
    {
        get
        {
            lock (_stack)
                return _stack.Count == 0 ? null : _stack[^1].Activity;
        }
    }

    /// <summary>
    /// Starts the activity class the intent names, or else the app's activity whose [IntentFilter] takes it
    /// (an app's link, a shared file); requestCode >= 0 asks for its result. Other intents (viewing a web
    /// page, sharing, taking a photo) find no app here and start nothing.
    /// ClearTask ends every other activity, ClearTop ends an earlier instance of the class and those above it,
    /// and an activity declared NoHistory ends once another is started over it.
    /// </summary>
    public static Activity Start(Context caller, Intent intent, int requestCode)
    {
        var type = intent == null ? null : intent.Component?.Type ?? IntentFilterAttribute.Resolve(intent, typeof(Activity));
        if (type == null || !typeof(Activity).IsAssignableFrom(type))
            return null;

        var previous = Top;
        List<Activity> toFinish;
        lock (_stack)
        {
            toFinish = intent.Flags.HasFlag(ActivityFlags.ClearTask)
                ? _stack.Select(e => e.Activity).ToList()
                : intent.Flags.HasFlag(ActivityFlags.ClearTop)
                    ? _stack.SkipWhile(e => e.Activity.GetType() != type).Select(e => e.Activity).ToList()
                    : new List<Activity>();
        }
        if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true && !toFinish.Contains(previous))
            toFinish.Add(previous);

        if (previous?.State == Activity.LifecycleState.Resumed)
            previous.PerformPause();

        var activity = (Activity)Activator.CreateInstance(type);
        activity.Intent = intent;
        activity.Process = _process;
        lock (_stack)
            _stack.Add((activity, caller as Activity, requestCode));
        activity.PerformCreate(null);
        if (!activity.IsFinishing)
            activity.PerformStart();
        if (!activity.IsFinishing)
            activity.PerformResume();

        if (previous != null && !toFinish.Contains(previous) && previous.State is Activity.LifecycleState.Paused)
            previous.PerformStop();
        foreach (var old in toFinish)
            old.Finish();
        return activity;
    }

    /// <summary>The process ends: the back stack is dropped without running any lifecycle (its
    /// activities can show nothing more), and the shared preferences read into memory with it (their
    /// files stay).</summary>
    public static void Reset()
    {
        lock (_stack)
        {
            _process++;
            _stack.Clear();
        }
        Android.Content.SharedPreferences.DropAll();
    }

    /// <summary>Ends an activity (Activity.Finish); when it was on top, the one below gets the result and is resumed.</summary>
    internal static void Finish(Activity activity)
    {
        (Activity Activity, Activity Caller, int RequestCode) entry = default;
        var wasTop = false;
        lock (_stack)
        {
            var index = _stack.FindIndex(e => e.Activity == activity);
            if (index >= 0)
            {
                entry = _stack[index];
                wasTop = index == _stack.Count - 1;
                _stack.RemoveAt(index);
            }
        }

        if (activity.State == Activity.LifecycleState.Resumed)
            activity.PerformPause();

        if (entry.Caller != null && entry.RequestCode >= 0)
            entry.Caller.DispatchActivityResult(entry.RequestCode, activity.ResultCode, activity.ResultData);

        var below = wasTop ? Top : null;
        if (below != null && below.State is Activity.LifecycleState.Paused or Activity.LifecycleState.Stopped)
        {
            if (below.State == Activity.LifecycleState.Stopped)
                below.PerformStart();
            below.PerformResume();
        }

        if (activity.State is Activity.LifecycleState.Started or Activity.LifecycleState.Paused)
            activity.PerformStop();
        if (activity.State != Activity.LifecycleState.Destroyed)
            activity.PerformDestroy();
    }
}
