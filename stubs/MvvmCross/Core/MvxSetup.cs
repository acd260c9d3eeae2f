// Stand-in for MvvmCross (not served by NuGet here): the platform-neutral setup that starts the framework.
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Base;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core;

/// <summary>
/// InitializePrimary creates the IoC provider (Mvx.IoCProvider). InitializeSecondary then runs,
/// in order: InitializeFirstChance; the messenger (IMvxMessenger, lazy); the presenter from
/// CreateViewPresenter (as IMvxViewPresenter, when not null); the view dispatcher from
/// CreateViewDispatcher (by default an MvxViewDispatcher around Presenter), registered as
/// IMvxViewDispatcher, IMvxMainThreadAsyncDispatcher and IMvxMainThreadDispatcher; the views
/// container; the view model loader; the navigation service (lazy); the binding builder with
/// FillTargetFactories and FillBindingNames; CreateApp, registered as IMvxApplication, and its
/// Initialize (which registers the app's services and IMvxAppStart); InitializeLastChance.
/// </summary>
public abstract class MvxSetup
{
    private static Func<MvxSetup> _setupFactory;
    private IMvxViewPresenter _presenter;

    protected IMvxIoCProvider IocProvider { get; private set; }

    public bool IsInitialized { get; private set; }

    /// <summary>
    /// The presenter from CreateViewPresenter, created on first use.
    /// </summary>
    protected IMvxViewPresenter Presenter => _presenter ??= CreateViewPresenter();

    /// <summary>
    /// Tells MvxSetup.Instance (and so MvxSetupSingleton) which setup class to create.
    /// </summary>
    public static void RegisterSetupType<TMvxSetup>() where TMvxSetup : MvxSetup, new()
    {
        _setupFactory = () => new TMvxSetup();
    }

    public static MvxSetup Instance()
    {
        return _setupFactory?.Invoke() ?? throw new MvxException("No setup type registered: call MvxSetup.RegisterSetupType<TSetup>() first");
    }

    public virtual void InitializePrimary()
    {
        IocProvider = CreateIocProvider();
        IocProvider.RegisterSingleton(IocProvider);
    }

    public virtual void InitializeSecondary()
    {
        if (IocProvider == null)
        {
            throw new MvxException("InitializePrimary must run before InitializeSecondary");
        }

        var ioc = IocProvider;
        InitializeFirstChance(ioc);

        ioc.LazyConstructAndRegisterSingleton<IMvxMessenger, MvxMessengerHub>();

        if (Presenter != null)
        {
            ioc.RegisterSingleton(Presenter);
        }

        var dispatcher = CreateViewDispatcher();
        ioc.RegisterSingleton(dispatcher);
        ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(dispatcher);
        ioc.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);

        ioc.RegisterSingleton(CreateViewsContainer());
        ioc.RegisterSingleton(CreateViewModelLoader(ioc));
        InitializeNavigationService(ioc);
        InitializeBindingBuilder(ioc);

        var app = CreateApp(ioc);
        ioc.RegisterSingleton(app);
        app.Initialize();

        InitializeLastChance(ioc);
        IsInitialized = true;
    }

    protected virtual IMvxIoCProvider CreateIocProvider()
    {
        return MvxIoCProvider.Initialize();
    }

    /// <summary>
    /// Runs before the framework services are registered.
    /// </summary>
    protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider)
    {
    }

    /// <summary>
    /// Runs after App.Initialize, last.
    /// </summary>
    protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
    {
    }

    protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

    /// <summary>
    /// The host's presenter; null shows and closes nothing (navigation still creates and
    /// initialises view models).
    /// </summary>
    protected virtual IMvxViewPresenter CreateViewPresenter()
    {
        return null;
    }

    protected virtual IMvxViewDispatcher CreateViewDispatcher()
    {
        return new MvxViewDispatcher(Presenter);
    }

    protected virtual IMvxViewsContainer CreateViewsContainer()
    {
        return new MvxViewsContainer();
    }

    protected virtual IMvxViewModelLoader CreateViewModelLoader(IMvxIoCProvider iocProvider)
    {
        return new MvxViewModelLoader(iocProvider);
    }

    /// <summary>
    /// Registers MvxNavigationService as IMvxNavigationService, constructed on first use.
    /// </summary>
    protected virtual void InitializeNavigationService(IMvxIoCProvider iocProvider)
    {
        iocProvider.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
    }

    protected virtual MvxBindingBuilder CreateBindingBuilder()
    {
        return new MvxBindingBuilder();
    }

    protected virtual void InitializeBindingBuilder(IMvxIoCProvider iocProvider)
    {
        CreateBindingBuilder().DoRegistration(iocProvider);
        FillTargetFactories(iocProvider.Resolve<IMvxTargetBindingFactoryRegistry>());
        FillBindingNames(iocProvider.Resolve<IMvxBindingNameRegistry>());
    }

    /// <summary>
    /// The app's own view bindings (custom binding names).
    /// </summary>
    protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
    {
    }

    protected virtual void FillBindingNames(IMvxBindingNameRegistry registry)
    {
    }
}
