using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Groups.Utils;

namespace RenvaRex.Core.ViewModels.Groups.Components;

/// <summary>
/// The group search of the groups screen: pages of results for the term, shown in its
/// SearchItems under a "results for" header. SearchResult holds every group found so far for the
/// current term.
/// </summary>
public class GroupsSearchViewModelComponent : SearchViewModelComponent<GroupsViewModel, GroupSearchArgs>, IGroupsSearchViewModelComponent
{
    private readonly IGroupsListDataLoader _groupsListDataLoader;
    private readonly IListItemBuilder _listItemBuilder;
    private readonly List<GroupSearchModel> _searchResult = new List<GroupSearchModel>();
    private IList<GroupSearchModel> _lastPage = new List<GroupSearchModel>();

    protected override string MessageIcon => "groups_gray_icon";

    public IList<GroupSearchModel> SearchResult => _searchResult;

    public GroupsSearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService, IGroupsListDataLoader groupsListDataLoader, IListItemBuilder listItemBuilder)
        : base(coreServices, throttleService)
    {
        _groupsListDataLoader = groupsListDataLoader;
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

        var (result, paginationToken) = await _groupsListDataLoader.Search(_args.SearchTerm, null, _paginationToken, cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Stored after the cancellation check, so a cancelled page neither skips results nor hands
        // its token to a newer search.
        _paginationToken = paginationToken;
        _lastPage = result?.Items ?? new List<GroupSearchModel>();
        _searchResult.AddRange(_lastPage);
    }

    protected override async Task PrepareAsync(CancellationToken cancellationToken)
    {
        _searchResult.Clear();
        _lastPage = new List<GroupSearchModel>();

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
        _lastPage.Select(group => (IFAItem)_listItemBuilder.BuildDataItem(group, null)).ToList();
}
