// Stand-in for MvvmCross's Android platform (no Android workload here): MvxDialogFragment, a dialog fragment with a binding context whose data context is its view model.
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments;

/// <summary>
/// The same binding context and view model steps as MvxFragment.
/// </summary>
public class MvxDialogFragment : AppCompatDialogFragment, IMvxFragmentView
{
    private object _dataContext;

    public MvxDialogFragment()
    {
        BindingContext = new MvxAndroidBindingContext(null, null);
    }

    protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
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
