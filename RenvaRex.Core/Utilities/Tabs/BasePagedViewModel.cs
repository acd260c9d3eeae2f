using MvvmCross.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.Utilities.Tabs;

/// <summary>
/// Base of the screens made of tabs. Subclasses fill Pages (usually in Initialize); the view shows
/// one tab per page and keeps PageIndex on the selected one. ChangeTabInteraction asks the view to
/// switch to a page. The message component shows errors and empty states over the tabs.
/// </summary>
public abstract class BasePagedViewModel : BaseViewModel, IPageViewModel
{
    private IReadOnlyList<Page> _pages;
    private int _pageIndex;

    /// <summary>
    /// Linked to AliveToken; also cancelled when the view goes away for good.
    /// </summary>
    protected CancellationTokenSource _cancellationTokenSource;

    protected BasePagedViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IMvxHelper mvxHelper)
        : base(coreServices)
    {
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        MessageViewModelComponent = messageViewModelComponent;
        MessageViewModelComponent?.Initialize(this);
        ChangeTabInteraction = mvxHelper.CreateInteraction<Page>();
    }

    public IMessageViewModelComponent MessageViewModelComponent { get; }

    public ITMvxInteraction<Page> ChangeTabInteraction { get; }

    public IReadOnlyList<Page> Pages
    {
        get => _pages;
        set => SetProperty(ref _pages, value);
    }

    public int PageIndex
    {
        get => _pageIndex;
        set => SetProperty(ref _pageIndex, value);
    }

    /// <summary>
    /// When the view goes away for good, the pages whose view models were created are told too.
    /// </summary>
    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);

        if (viewFinishing)
            _cancellationTokenSource?.Cancel();

        if (!viewFinishing || Pages == null)
            return;

        foreach (var page in Pages.Where(p => p?.IsViewModelCreated == true))
        {
            page.OnParentViewDestroy(viewFinishing);
        }
    }

    /// <summary>
    /// Shows the error over the tabs; a missing network gets the component's own message, any other
    /// error offers a retry that runs Initialize again.
    /// </summary>
    protected void ShowInlineError(Exception ex)
    {
        if (ex is NoNetworkConnectionException noNetworkException)
        {
            MessageViewModelComponent.Show(noNetworkException);
            return;
        }

        MessageViewModelComponent.Show(
            title: "Oops!",
            body: Strings.GeneralAppErrorMessage,
            actionText: "Retry",
            action: () => Initialize());
    }
}
