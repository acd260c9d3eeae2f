using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.FAPages.Components;

/// <summary>
/// The page search of the pages screen: pages of results for the term, shown in its SearchItems
/// under a "results for" header. SearchResult holds every page found so far for the current term.
/// </summary>
public class FAPagesSearchViewModelComponent : SearchViewModelComponent<FAPagesViewModel, FAPageSearchArgs>, IFAPagesSearchViewModelComponent
{
    private readonly IFAPagesService _faPagesService;
    private readonly IListItemBuilder _listItemBuilder;
    private readonly List<FAPageSearchModel> _searchResult = new List<FAPageSearchModel>();
    private IList<FAPageSearchModel> _lastPage = new List<FAPageSearchModel>();

    protected override string MessageIcon => "fa_pages";

    public IList<FAPageSearchModel> SearchResult => _searchResult;

    public FAPagesSearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService, IFAPagesService faPagesService, IListItemBuilder listItemBuilder)
        : base(coreServices, throttleService)
    {
        _faPagesService = faPagesService;
        _listItemBuilder = listItemBuilder;
    }

    protected override bool HasNoData() => _searchResult.Count == 0;

    /// <summary>
    /// An empty token means the service has no further page.
    /// </summary>
    protected override bool HasReachedEnd() => string.IsNullOrEmpty(_paginationToken);

    protected override async Task LoadData(CancellationToken cancellationToken)
    {
        // A fresh term starts from the first page with no earlier results.
        if (string.IsNullOrEmpty(_paginationToken))
        {
            _searchResult.Clear();
        }

        var (result, paginationToken) = await _faPagesService.Search(_args.SearchTerm, null, _paginationToken, cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Stored after the cancellation check, so a cancelled page neither skips results nor hands
        // its token to a newer search.
        _paginationToken = paginationToken;
        _lastPage = result?.Items ?? new List<FAPageSearchModel>();
        _searchResult.AddRange(_lastPage);
    }

    protected override async Task PrepareAsync(CancellationToken cancellationToken)
    {
        _searchResult.Clear();
        _lastPage = new List<FAPageSearchModel>();

        await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>
        {
            new FAListHeaderItem { Title = string.Format(Strings.Common_ResultsFor, _args.SearchTerm) },
            new FAListPlaceholderItem()
        }, cancellationToken);
    }

    /// <summary>
    /// Rows of the last page loaded; earlier pages are already in the list.
    /// </summary>
    protected override IList<IFAItem> BuildListItems() =>
        _lastPage.Select(page => (IFAItem)_listItemBuilder.BuildDataItem(page)).ToList();
}
