// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidSetup, the setup of an Android app: it registers the Android lifecycle services, the Android presenter, view dispatcher and views container (filled from the app's views) and the Android binding builder.
using System.Reflection;
using Android.App;
using Android.Content;
using MvvmCross.Binding;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core;

/// <summary>
/// InitializeFirstChance registers IMvxAndroidGlobals (this), the lifetime listener
/// (CreateLifetimeMonitor), IMvxAndroidCurrentTopActivity (CreateAndroidCurrentTopActivity; by
/// default kept by the application's activity lifecycle callbacks) and the presenter as
/// IMvxAndroidViewPresenter. The views container (CreateViewsContainer(Context)) maps each view
/// model type to the view type of GetViewAssemblies whose ViewModel property has that type, and
/// is also the IMvxAndroidViewModelLoader and IMvxAndroidViewModelRequestTranslator.
/// </summary>
public abstract class MvxAndroidSetup : MvxSetup, IMvxAndroidGlobals
{
    public Context ApplicationContext { get; private set; }

    public virtual string ExecutableNamespace => GetType().Namespace;

    public virtual Assembly ExecutableAssembly => GetType().Assembly;

    public virtual void PlatformInitialize(Context applicationContext)
    {
        ApplicationContext = applicationContext;
    }

    protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
    {
        ApplicationContext ??= global::Android.App.Application.Context;
        iocProvider.RegisterSingleton<IMvxAndroidGlobals>(this);
        iocProvider.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(CreateLifetimeMonitor());
        iocProvider.RegisterSingleton(CreateAndroidCurrentTopActivity());
        if (Presenter is IMvxAndroidViewPresenter androidPresenter)
        {
            iocProvider.RegisterSingleton(androidPresenter);
        }

        base.InitializeFirstChance(iocProvider);
    }

    protected virtual MvxAndroidLifetimeMonitor CreateLifetimeMonitor() => new MvxAndroidLifetimeMonitor();

    protected virtual IMvxAndroidCurrentTopActivity CreateAndroidCurrentTopActivity()
    {
        var currentTopActivity = new MvxApplicationCallbacksCurrentTopActivity();
        ((ApplicationContext ?? global::Android.App.Application.Context) as Application)?.RegisterActivityLifecycleCallbacks(currentTopActivity);
        return currentTopActivity;
    }

    protected override IMvxViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();

    protected override IMvxViewDispatcher CreateViewDispatcher() => new MvxAndroidViewDispatcher(Presenter as IMvxAndroidViewPresenter);

    protected sealed override IMvxViewsContainer CreateViewsContainer()
    {
        var container = CreateViewsContainer(ApplicationContext);
        FillViewLookup(container);
        IocProvider.RegisterSingleton<IMvxAndroidViewModelLoader>(container);
        IocProvider.RegisterSingleton<IMvxAndroidViewModelRequestTranslator>(container);
        return container;
    }

    protected virtual IMvxAndroidViewsContainer CreateViewsContainer(Context applicationContext) => new MvxAndroidViewsContainer(applicationContext);

    /// <summary>
    /// The assemblies whose activities and fragments are the views (the setup's own by default).
    /// </summary>
    protected virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };

    protected override MvxBindingBuilder CreateBindingBuilder() => new MvxAndroidBindingBuilder();

    private void FillViewLookup(IMvxViewsContainer container)
    {
        foreach (var viewType in GetViewAssemblies().Distinct().SelectMany(LoadableTypes))
        {
            if (viewType.IsAbstract || viewType.ContainsGenericParameters
                || !(typeof(IMvxAndroidView).IsAssignableFrom(viewType) || typeof(Views.Fragments.IMvxFragmentView).IsAssignableFrom(viewType)))
            {
                continue;
            }

            var viewModelType = MvxAndroidViewsContainer.FindViewModelType(viewType);
            if (viewModelType != null && container.GetViewType(viewModelType) == null)
            {
                container.Add(viewModelType, viewType);
            }
        }
    }

    private static IEnumerable<Type> LoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException exception)
        {
            return exception.Types.Where(t => t != null);
        }
    }
}
