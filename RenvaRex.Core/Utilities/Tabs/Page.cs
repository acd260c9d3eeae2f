/*
 * Describes a tab page: a title, a tag, a cancellation token and a view model created lazily on
 * first access. The generic subclasses set up the lazy factory, loading TViewModel through
 * MvvmCross's view model loader with PageOpenEventArgs carrying the token, and one of them also
 * passes typed parameters. Cancelling the token detaches the title-updated callback.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Models.Text;
using MvvmCross;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities.Tabs;

public class Page
{
    /// <summary>
    /// The base constructor leaves this unset, so a subclass must assign it before ViewModel is
    /// read.
    /// </summary>
    protected Lazy<IMvxViewModel> _viewModel;

    public AttributedText Title { get; set; }
    public string Tag { get; }
    public CancellationToken CancellationToken { get; }
    public IMvxViewModel ViewModel => _viewModel.Value;
    /// <summary>
    /// Reading this creates the view model, which the generic override avoids.
    /// </summary>
    public virtual Type ViewModelType => ViewModel.GetType();

    public bool IsViewModelCreated => _viewModel.IsValueCreated;
    public Action OnTitleUpdated { get; set; }

    protected Page(AttributedText title, string tag, CancellationToken token)
    {
        Title = title;
        Tag = tag;
        CancellationToken = token;
        
        // Clears the callback once the page is cancelled, so later UpdateTitle calls notify no
        // one.
        token.Register(() =>
        {
            OnTitleUpdated = null;
        });
    }

    public void ForceInitialization()
    {
        _ = ViewModel;
    }

    /// <summary>
    /// Reading ViewModel here creates it if it does not exist yet.
    /// </summary>
    public virtual void OnParentViewDestroy(bool parentViewFinishing = true) 
        => ViewModel?.ViewDestroy(parentViewFinishing);

    public void UpdateTitle(AttributedText title)
    {
        Title = title;
        OnTitleUpdated?.Invoke();
    }
}

public class Page<TViewModel> : Page where TViewModel : class
{
    public new TViewModel ViewModel => base.ViewModel as TViewModel;
    protected IMvxViewModelLoader ModelLoader { get; }
    public override Type ViewModelType => typeof(TViewModel);

    public Page(AttributedText title, string tag, CancellationToken token) : base(title, tag, token)
    {
        ModelLoader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
        _viewModel = new Lazy<IMvxViewModel>(CreateViewModel);
    }

    /// <summary>
    /// The title doubles as the tag.
    /// </summary>
    public Page(AttributedText title, CancellationToken token) : this(title, title, token)
    {
    }

    protected virtual IMvxViewModel CreateViewModel()
    {
        var args = new PageOpenEventArgs(CancellationToken);
        var request = new MvxViewModelInstanceRequest(typeof(TViewModel));
        return ModelLoader.LoadViewModel(request, null, args);
    }
}

public class Page<TViewModel, TParameters> : Page<TViewModel> where TViewModel : class
{
    public TParameters Parameters { get; }

    public Page(AttributedText title, string tag, CancellationToken token, TParameters parameters) : base(title, tag, token)
    {
        Parameters = parameters;
    }

    public Page(AttributedText title, CancellationToken token, TParameters parameters) : this(title, title, token, parameters)
    {
    }

    protected override IMvxViewModel CreateViewModel()
    {
        var args = new PageOpenEventArgs(CancellationToken);
        var request = new MvxViewModelInstanceRequest(typeof(TViewModel));
        // Same as the base factory, but also passes Parameters to the loader.
        return ModelLoader.LoadViewModel(request, Parameters, null, args);
    }
}
