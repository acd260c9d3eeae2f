// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.Fragment, whose lifecycle its FragmentManager runs when a transaction adds or removes it.
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App;

public class Fragment : Java.Lang.Object
{
    private FragmentManager _childFragmentManager;

    public Fragment()
    {
    }

    protected Fragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// The host activity while the fragment is added; null before it is attached and after it is detached.
    /// </summary>
    public FragmentActivity Activity { get; internal set; }

    public Context Context => Activity;

    public Resources Resources => Activity?.Resources;

    public View View { get; internal set; }

    public Bundle Arguments { get; set; }

    public string Tag { get; internal set; }

    public int Id { get; internal set; }

    /// <summary>
    /// The manager this fragment was added with.
    /// </summary>
    public FragmentManager ParentFragmentManager { get; internal set; }

    public FragmentManager FragmentManager => ParentFragmentManager;

    public Fragment ParentFragment => ParentFragmentManager?.ParentFragment;

    /// <summary>
    /// The manager of this fragment's own child fragments; it hosts them in this fragment's view.
    /// </summary>
    public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(() => Activity, this);

    public bool IsAdded { get; internal set; }

    public bool IsDetached { get; internal set; }

    public bool IsRemoving { get; internal set; }

    public bool IsResumed { get; internal set; }

    public bool IsHidden { get; internal set; }

    public bool IsVisible => IsAdded && !IsHidden && View != null;

    /// <summary>
    /// Always false here; AndroidX reports whether the manager has already saved its state.
    /// </summary>
    public bool IsStateSaved => false;

    public virtual bool UserVisibleHint { get; set; } = true;

    public bool HasOptionsMenu { get; set; }

    public bool RetainInstance { get; set; }

    public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");

    public Context RequireContext() => RequireActivity();

    public View RequireView() => View ?? throw new Java.Lang.IllegalStateException($"Fragment {this} did not return a View from OnCreateView.");

    /// <summary>
    /// Gives null when detached; AndroidX throws IllegalStateException there.
    /// </summary>
    public string GetString(int resId) => Activity?.GetString(resId);

    /// <summary>
    /// Only records the flag; AndroidX also has the host rebuild its options menu when the fragment
    /// is added and shown.
    /// </summary>
    public virtual void SetHasOptionsMenu(bool hasMenu)
    {
        HasOptionsMenu = hasMenu;
    }

    public virtual void StartActivity(Intent intent)
    {
        RequireActivity().StartActivity(intent);
    }

    /// <summary>
    /// Goes straight to the activity; AndroidX tags the request code so the result reaches this
    /// fragment's OnActivityResult.
    /// </summary>
    public virtual void StartActivityForResult(Intent intent, int requestCode)
    {
        RequireActivity().StartActivityForResult(intent, requestCode);
    }

    public virtual void OnAttach(Context context)
    {
    }

    public virtual void OnCreate(Bundle savedInstanceState)
    {
    }

    public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        return null;
    }

    public virtual void OnViewCreated(View view, Bundle savedInstanceState)
    {
    }

    public virtual void OnActivityCreated(Bundle savedInstanceState)
    {
    }

    public virtual void OnViewStateRestored(Bundle savedInstanceState)
    {
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnStop()
    {
    }

    public virtual void OnDestroyView()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void OnDetach()
    {
    }

    public virtual void OnSaveInstanceState(Bundle outState)
    {
    }

    public virtual void OnHiddenChanged(bool hidden)
    {
    }

    public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
    {
    }

    public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
    {
    }

    public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
    {
    }

    public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

    public virtual void OnLowMemory()
    {
    }
}
