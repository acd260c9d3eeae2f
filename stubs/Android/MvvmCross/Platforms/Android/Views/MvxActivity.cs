// Stand-in for MvvmCross's Android platform (no Android workload here): MvxActivity, an activity with a binding context whose data context is its view model; it makes sure the setup ran, loads its view model when created and tells the lifetime listener and the view model about its lifecycle.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

/// <summary>
/// OnCreate: setup, lifetime listener, view model (IMvxAndroidViewModelLoader from the intent,
/// unless one is set already; then OnViewModelSet), base OnCreate, ViewModel.ViewCreated.
/// OnStart/OnResume/OnPause/OnStop/OnDestroy call ViewAppearing/ViewAppeared/ViewDisappearing/
/// ViewDisappeared/ViewDestroy. SetContentView(layoutId) inflates through the binding context.
/// </summary>
public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView
{
    protected MvxActivity()
    {
        BindingContext = new MvxAndroidBindingContext(this, this);
    }

    protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
        BindingContext = new MvxAndroidBindingContext(this, this);
    }

    public IMvxBindingContext BindingContext { get; set; }

    public object DataContext
    {
        get => BindingContext.DataContext;
        set => BindingContext.DataContext = value;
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

    protected virtual void OnViewModelSet()
    {
    }

    public void MvxInternalStartActivityForResult(Intent intent, int requestCode)
    {
        StartActivityForResult(intent, requestCode);
    }

    public override void SetContentView(int layoutResId)
    {
        var view = ((IMvxAndroidBindingContext)BindingContext).BindingInflate(layoutResId, null);
        SetContentView(view);
    }

    protected override void OnCreate(Bundle bundle)
    {
        MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
        LifetimeListener?.OnCreate(this, bundle);
        if (ViewModel == null)
        {
            var loader = Mvx.IoCProvider?.TryResolve(out IMvxAndroidViewModelLoader found) == true ? found : null;
            var viewModel = loader?.Load(Intent, null, MvxAndroidViewsContainer.FindViewModelType(GetType()));
            if (viewModel != null)
            {
                ViewModel = viewModel;
            }
        }

        base.OnCreate(bundle);
        ViewModel?.ViewCreated();
    }

    protected override void OnStart()
    {
        base.OnStart();
        LifetimeListener?.OnStart(this);
        ViewModel?.ViewAppearing();
    }

    protected override void OnRestart()
    {
        base.OnRestart();
        LifetimeListener?.OnRestart(this);
    }

    protected override void OnResume()
    {
        base.OnResume();
        LifetimeListener?.OnResume(this);
        ViewModel?.ViewAppeared();
    }

    protected override void OnPause()
    {
        LifetimeListener?.OnPause(this);
        ViewModel?.ViewDisappearing();
        base.OnPause();
    }

    protected override void OnStop()
    {
        LifetimeListener?.OnStop(this);
        ViewModel?.ViewDisappeared();
        base.OnStop();
    }

    protected override void OnDestroy()
    {
        LifetimeListener?.OnDestroy(this);
        ViewModel?.ViewDestroy(IsFinishing);
        base.OnDestroy();
    }

    protected override void OnSaveInstanceState(Bundle outState)
    {
        LifetimeListener?.OnSaveInstanceState(this, outState);
        base.OnSaveInstanceState(outState);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            BindingContext?.ClearAllBindings();
        }

        base.Dispose(disposing);
    }

    private static IMvxAndroidActivityLifetimeListener LifetimeListener
        => Mvx.IoCProvider?.TryResolve(out IMvxAndroidActivityLifetimeListener listener) == true ? listener : null;
}
