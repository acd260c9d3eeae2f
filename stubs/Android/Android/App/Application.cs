// Stand-in for Mono.Android (no Android workload here): Android.App.Application. The host makes the program's Application (or a plain one is made when code first asks for Application.Context) and calls OnCreate; activities report their lifecycle to the registered callbacks. The app's data (cache, files, shared preferences) lives under DataDirectory, a real folder, so it survives a restart of the program.
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App;

public partial class Application : ContextWrapper
{
    static readonly object _gate = new();
    static Application _current;

    readonly List<IActivityLifecycleCallbacks> _callbacks = new();

    public Application()
        : base(null)
    {
        _current = this;
    }

    protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
        _current = this;
    }

    /// <summary>The application's context: the program's Application, or a plain one when none was made.</summary>
    public static Context Context
    {
        get
        {
            lock (_gate)
                return _current ??= new Application();
        }
    }

    /// <summary>The folder holding the app's data; a host or test may set it before the app starts.</summary>
    public static string DataDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "android-app-data");

    /// <summary>The app's package name; a host or test may set it.</summary>
    public static string PackageNameValue { get; set; } = "android.app";

    public virtual void OnCreate()
    {
    }

    public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
    {
        lock (_callbacks)
            _callbacks.Add(callback);
    }

    public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
    {
        lock (_callbacks)
            _callbacks.Remove(callback);
    }

    internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
    {
        IActivityLifecycleCallbacks[] callbacks;
        lock (_callbacks)
            callbacks = _callbacks.ToArray();
        foreach (var callback in callbacks)
            call(callback);
    }
}
