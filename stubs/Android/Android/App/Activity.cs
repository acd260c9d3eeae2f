// Stand-in for Mono.Android (no Android workload here): Android.App.Activity. The stand-in host (ActivityHost) runs its lifecycle through the public Perform... methods, as Android's activity thread does; the base lifecycle methods report to the application's lifecycle callbacks. Its window's decor view holds the content frame; FindViewById looks there and hands out a kept child per id.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App;

public class Activity : ContextThemeWrapper
{
    internal enum LifecycleState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    Window _window;
    LayoutInflater _layoutInflater;
    MenuInflater _menuInflater;
    Android.Widget.FrameLayout _content;
    bool _postCreated;

    public Activity()
    {
    }

    protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    internal LifecycleState State { get; private set; }

    internal Result ResultCode { get; private set; } = Result.Canceled;

    internal Intent ResultData { get; private set; }

    public virtual Intent Intent { get; set; }

    public Application Application => (Application)Android.App.Application.Context;

    public string Title { get; set; }

    public bool IsFinishing { get; private set; }

    public bool IsDestroyed => State == LifecycleState.Destroyed;

    /// <summary>The process the activity was started in (ActivityHost counts them).</summary>
    internal int Process { get; set; }

    public virtual Window Window => _window ??= new Window(this);

    /// <summary>The frame (id android.R.id.content) in the window's decor view that the content view is put in.</summary>
    Android.Widget.FrameLayout ContentFrame
    {
        get
        {
            if (_content == null)
            {
                _content = new Android.Widget.FrameLayout(this) { Id = Android.Resource.Id.Content };
                ((ViewGroup)Window.DecorView).AddView(_content);
            }
            return _content;
        }
    }

    public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);

    public LayoutInflater LayoutInflater => _layoutInflater ??= LayoutInflater.From(this);

    public virtual MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(this);

    public View CurrentFocus => null;

    public T FindViewById<T>(int id)
        where T : View
        => ContentFrame.RootView.FindViewById<T>(id);

    public View FindViewById(int id) => ContentFrame.RootView.FindViewById(id);

    public virtual void SetContentView(int layoutResID)
    {
        ContentFrame.RemoveAllViews();
        LayoutInflater.Inflate(layoutResID, ContentFrame);
    }

    public virtual void SetContentView(View view)
    {
        ContentFrame.RemoveAllViews();
        ContentFrame.AddView(view);
    }

    public virtual void SetResult(Result resultCode) => SetResult(resultCode, null);

    public void SetResult(Result resultCode, Intent data)
    {
        ResultCode = resultCode;
        ResultData = data;
    }

    public virtual void Finish()
    {
        if (IsFinishing)
            return;
        IsFinishing = true;
        ActivityHost.Finish(this);
    }

    public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.Start(this, intent, requestCode);

    public void RunOnUiThread(Action action) => action();

    public void RunOnUiThread(Java.Lang.IRunnable action) => action.Run();

    public void OverridePendingTransition(int enterAnim, int exitAnim)
    {
    }

    public virtual void OnBackPressed() => Finish();

    /// <summary>
    /// The user's answer at the device's permission prompt, a permission at a time: true allows it.
    /// None (null) refuses every permission.
    /// </summary>
    public static Func<string, bool> PermissionPromptAnswer { get; set; }

    /// <summary>
    /// Prompts for the permissions: each is granted or refused by the user's answer, which the
    /// device keeps (Context.CheckSelfPermission reports it), then the activity gets the results.
    /// </summary>
    public void RequestPermissions(string[] permissions, int requestCode)
    {
        var grants = SharedPreferences.Get(RuntimePermissions).Edit();
        foreach (var permission in permissions)
            grants.PutBoolean(permission, PermissionPromptAnswer?.Invoke(permission) == true);
        grants.Commit();
        OnRequestPermissionsResult(requestCode, permissions, permissions.Select(CheckSelfPermission).ToArray());
    }

    public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
    }

    protected virtual void OnCreate(Bundle savedInstanceState) => Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));

    protected virtual void OnPostCreate(Bundle savedInstanceState)
    {
    }

    protected virtual void OnStart() => Application.Dispatch(c => c.OnActivityStarted(this));

    protected virtual void OnRestart()
    {
    }

    protected virtual void OnResume() => Application.Dispatch(c => c.OnActivityResumed(this));

    protected virtual void OnPause() => Application.Dispatch(c => c.OnActivityPaused(this));

    protected virtual void OnStop() => Application.Dispatch(c => c.OnActivityStopped(this));

    protected virtual void OnDestroy() => Application.Dispatch(c => c.OnActivityDestroyed(this));

    protected virtual void OnSaveInstanceState(Bundle outState) => Application.Dispatch(c => c.OnActivitySaveInstanceState(this, outState));

    protected virtual void OnRestoreInstanceState(Bundle savedInstanceState)
    {
    }

    protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
    {
    }

    public void PerformCreate(Bundle savedInstanceState)
    {
        State = LifecycleState.Created;
        OnCreate(savedInstanceState);
    }

    /// <summary>Starts (or restarts) the activity; after the first start it also gets OnPostCreate.</summary>
    public void PerformStart()
    {
        if (State == LifecycleState.Stopped)
            OnRestart();
        State = LifecycleState.Started;
        OnStart();
        if (!_postCreated)
        {
            _postCreated = true;
            OnPostCreate(null);
        }
    }

    public void PerformResume()
    {
        State = LifecycleState.Resumed;
        OnResume();
    }

    public void PerformPause()
    {
        State = LifecycleState.Paused;
        OnPause();
    }

    public void PerformStop()
    {
        State = LifecycleState.Stopped;
        OnStop();
    }

    public void PerformDestroy()
    {
        State = LifecycleState.Destroyed;
        OnDestroy();
    }

    public void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
}
