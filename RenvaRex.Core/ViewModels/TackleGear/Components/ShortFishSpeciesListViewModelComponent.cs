/*
 * Loads a short preview of the fish species caught with one product and turns each into a row that
 * opens that species' paged details. Initialize cancels any load still running, starts a fresh
 * token, asks the tackle gear service for one page and swaps the rows in. The returned cursor
 * decides whether See All shows. ViewDestroy cancels the current token so a late reply is dropped.
 * Failures other than cancellation are logged and shown through the message component, and
 * IsLoading is cleared on every path.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Lists;
using RenvaRex.Core.ViewModels.ActionList;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FishSpecies;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.TackleGear.Components;

/// <summary>
/// The first few fish species caught with a product, each opening its details; See All lists
/// them all on the species-for-gear list.
/// </summary>
public class ShortFishSpeciesListViewModelComponent : BaseViewModelComponent, IShortFishSpeciesListViewModelComponent
{
    /// <summary>
    /// Used both as the page size asked of the service and as the cap on the reply, so at most five
    /// rows show even if more come back.
    /// </summary>
    private const int PreviewSize = 5;

    private readonly ITackleGearService _tackleGearService;
    /// <summary>
    /// Replaced on each Initialize after the old one is cancelled, so only the latest load may
    /// write FishSpecies.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    private string _productId;
    private bool _showSeeAll;
    private bool _isLoading;

    public FAObservableCollection<SimpleEntityViewModel> FishSpecies { get; } = new FAObservableCollection<SimpleEntityViewModel>();

    public bool ShowSeeAll
    {
        get => _showSeeAll;
        private set => SetProperty(ref _showSeeAll, value);
    }

    /// <summary>
    /// Not raised on its own when the collection changes; Initialize raises it after swapping the
    /// rows.
    /// </summary>
    public bool HasFishSpecies => FishSpecies.Count > 0;

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public IMessageViewModelComponent MessageViewModelComponent { get; }

    public IMvxAsyncCommand SeeAllFishSpeciesCaughtCommand { get; }

    public ShortFishSpeciesListViewModelComponent(ICoreServices coreServices, ITackleGearService tackleGearService, IMessageViewModelComponent messageViewModelComponent)
        : base(coreServices)
    {
        _tackleGearService = tackleGearService;
        MessageViewModelComponent = messageViewModelComponent;
        SeeAllFishSpeciesCaughtCommand = new FAMvxAsyncCommand(() => ExecuteProtected(SeeAllAsync));
    }

    public async Task Initialize(string productId)
    {
        _productId = productId;
        // Cancelling first means that if Initialize runs again, for example for another product,
        // the earlier call's check below returns without writing stale rows.
        _cancellationTokenSource.Cancel();
        _cancellationTokenSource = new CancellationTokenSource();
        var token = _cancellationTokenSource.Token;

        IsLoading = true;
        try
        {
            MessageViewModelComponent.ShowMessage = false;
            // A null cursor asks for the first page.
            var (species, paginationToken) = await _tackleGearService.GetTackleGearFishSpecies(productId, PreviewSize, null, token);
            if (token.IsCancellationRequested)
                return;

            // A null reply becomes an empty row set, so old rows are cleared rather than kept.
            await FishSpecies.SwitchToAsync((species ?? new List<FishSpeciesSummaryModel>()).Take(PreviewSize).Select(CreateItem).ToList(), token);
            // A non-empty cursor means there are more species than the preview shows.
            ShowSeeAll = !string.IsNullOrEmpty(paginationToken);
            RaisePropertyChanged(nameof(HasFishSpecies));
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Cancellation is caught by the empty handler above; only other failures reach the log
            // and the inline message.
            _coreServices.Log.Exception(ex);
            MessageViewModelComponent.Show(ex);
        }
        finally
        {
            IsLoading = false;
        }
    }

    public void ViewDestroy()
    {
        _cancellationTokenSource.Cancel();
    }

    /// <summary>
    /// Each row's command captures its own species, so a tap navigates with that row's id, title
    /// and photo.
    /// </summary>
    private SimpleEntityViewModel CreateItem(FishSpeciesSummaryModel species) => new SimpleEntityViewModel
    {
        Id = species.Id,
        Title = species.Title,
        Photo = species.Photo,
        Action = new SimpleEntityViewModelAction
        {
            ActionCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => ShowSpeciesAsync(species)))
        }
    };

    private Task ShowSpeciesAsync(FishSpeciesSummaryModel species) =>
        _coreServices.NavigationService.Navigate<PagedFishSpeciesDetailViewModel, PagedFishSpeciesDetailViewModel.Parameters>(
            new PagedFishSpeciesDetailViewModel.Parameters(species.Id, species.Title, species.Photo));

    /// <summary>
    /// Uses the product id from the last Initialize; before any Initialize it is null.
    /// </summary>
    private Task SeeAllAsync() =>
        _coreServices.NavigationService.Navigate<ActionListViewModel, ActionListViewModel.Parameters>(new ActionListViewModel.Parameters
        {
            Mode = ActionListViewModel.Mode.SpeciesForTackleGear,
            EntityId = _productId
        });
}
