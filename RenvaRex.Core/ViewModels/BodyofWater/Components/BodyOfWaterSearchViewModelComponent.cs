using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.BodyofWater.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.BodyofWater.Components;

/// <summary>
/// Paged search of bodies of water by name around the user's location. Items are built only from
/// the newest page; every loaded page is kept so a picked water can be found by id.
/// </summary>
public class BodyOfWaterSearchViewModelComponent : SearchViewModelComponent<BaseBodyOfWaterListViewModel, SearchArgs>, IBodyOfWaterSearchViewModelComponent
{
    private readonly IBodyOfWaterListDataLoader _bodyOfWaterListDataLoader;
    private readonly ILocationService _locationService;
    private readonly IListItemBuilder _listItemBuilder;
    private List<BodyOfWaterSummaryModel> _waters;
    private IList<BodyOfWaterSummaryModel> _lastPage = new List<BodyOfWaterSummaryModel>();

    protected override string MessageIcon => "pin_bow";
    protected override int PageSize => 20;

    public BodyOfWaterSearchViewModelComponent(
        ICoreServices coreServices,
        IThrottleService throttleService,
        IListItemBuilder listItemBuilder,
        IBodyOfWaterListDataLoader bodyOfWaterListDataLoader,
        ILocationService locationService) : base(coreServices, throttleService)
    {
        _listItemBuilder = listItemBuilder;
        _bodyOfWaterListDataLoader = bodyOfWaterListDataLoader;
        _locationService = locationService;
    }

    protected override IList<IFAItem> BuildListItems()
        => _lastPage
            .Select(w => (IFAItem)_listItemBuilder.BuildDataItem(w, _viewModel.IsPicker, _viewModel.FollowCommand, _viewModel.ShowDetailCommand))
            .ToList();

    /// <summary>
    /// A null or empty token means no further page.
    /// </summary>
    protected override bool HasReachedEnd() => string.IsNullOrEmpty(_paginationToken);

    protected override bool HasNoData() => _waters?.Any() != true;

    /// <summary>
    /// Waters are searched around the user; without a known location around 0,0, where the name
    /// still decides.
    /// </summary>
    protected override async Task LoadData(CancellationToken cancellationToken)
    {
        // An empty token starts a new search, so the waters of the previous one are dropped.
        if (string.IsNullOrEmpty(_paginationToken))
        {
            _waters = null;
        }

        var location = (await _locationService.GetLocationAsync(LocationRequest.Any, cancellationToken))?.Coordinates ?? new Coordinate();
        var (result, nextToken) = await _bodyOfWaterListDataLoader.Search(_args.SearchTerm, location, PageSize, _paginationToken, cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        _lastPage = result ?? new List<BodyOfWaterSummaryModel>();
        _paginationToken = nextToken;
        _waters ??= new List<BodyOfWaterSummaryModel>();
        _waters.AddRange(_lastPage);
    }

    protected override async Task PrepareAsync(CancellationToken cancellationToken)
    {
        // While the first page loads, the list shows a single placeholder.
        await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, cancellationToken);
    }

    /// <summary>
    /// Offers to report a missing water when the finished search found nothing.
    /// </summary>
    protected override async Task OnSearchFinishedAsync(CancellationToken cancellationToken)
    {
        await base.OnSearchFinishedAsync(cancellationToken);
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        if (HasReachedEnd() && HasNoData())
        {
            await _viewModel.Items.AddAsync(new FAListCommandItem
            {
                Title = Strings.ReportMissingBodyOfWater,
                ActionCommand = _viewModel.ReportMissingCommand
            }, cancellationToken);
        }
    }

    /// <summary>
    /// Null before the first page or for an id that no loaded page holds.
    /// </summary>
    public BodyOfWaterSummaryModel GetModelById(string id) => _waters?.FirstOrDefault(w => w.Id == id);
}
