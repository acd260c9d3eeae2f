// Stand-in for MvvmCross's Android platform (no Android workload here): MvxFragment, a fragment with a binding context whose data context is its view model; it tells the view model about its lifecycle.
using Android.Content;
using Android.OS;
using Android.Runtime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments;

/// <summary>
/// OnAttach gives the binding context the host activity's inflater; OnCreate loads a view model
/// of the fragment's type when none was set, then ViewCreated. OnStart/OnResume/OnPause/OnStop/
/// OnDestroy call ViewAppearing/ViewAppeared/ViewDisappearing/ViewDisappeared/ViewDestroy.
/// </summary>
public class MvxFragment : AndroidX.Fragment.App.Fragment, IMvxFragmentView
{
    private object _dataContext;

    public MvxFragment()
    {
        BindingContext = new MvxAndroidBindingContext(null, null);
    }

    protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
        BindingContext = new MvxAndroidBindingContext(null, null);
    }

    public IMvxBindingContext BindingContext { get; set; }

    /// <summary>
    /// Kept by the fragment and handed to its binding context, so it survives a new binding context.
    /// </summary>
    public object DataContext
    {
        get => _dataContext;
        set
        {
            _dataContext = value;
            if (BindingContext != null)
            {
                BindingContext.DataContext = value;
            }
        }
    }

    public IMvxViewModel ViewModel
    {
        get => DataContext as IMvxViewModel;
        set
        {
            DataContext = value;
            OnViewModelSet();
        }
    }

    public string UniqueImmutableCacheTag => Tag;

    public virtual void OnViewModelSet()
    {
    }

    public override void OnAttach(Context context)
    {
        MvxFragmentExtensions.OnAttached(this, context);
        base.OnAttach(context);
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        MvxFragmentExtensions.OnCreated(this);
    }

    public override void OnStart()
    {
        base.OnStart();
        ViewModel?.ViewAppearing();
    }

    public override void OnResume()
    {
        base.OnResume();
        ViewModel?.ViewAppeared();
    }

    public override void OnPause()
    {
        ViewModel?.ViewDisappearing();
        base.OnPause();
    }

    public override void OnStop()
    {
        ViewModel?.ViewDisappeared();
        base.OnStop();
    }

    public override void OnDestroy()
    {
        ViewModel?.ViewDestroy();
        base.OnDestroy();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            BindingContext?.ClearAllBindings();
        }

        base.Dispose(disposing);
    }
}
