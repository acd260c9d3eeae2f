/*
 * Drives the mention suggestion list beside a text editor. Callers first run Initialize with a
 * location and an alive token, then pass the thread's people through the builder from
 * InitialSuggestionsBuilder, whose Build stores them without duplicates. Each SearchAsync cancels
 * the search before it, shows the matching local items at once, then appends a page from the
 * suggestions service, skipping ids already shown. RequestMoreDataCommand continues from the
 * stored pagination token, and a selected tag narrows both the local filter and the service
 * request to one entity type. The search term, tag type, pagination token and current cancellation
 * source are shared by all these paths.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.Comments.Components;
using RenvaRex.Core.ViewModels.Comments.Data;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Suggestions.Data;
using RenvaRex.Core.ViewModels.Suggestions.Helpers;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

/// <summary>
/// Mention suggestions for a text editor. Before anything is typed after the "@" it shows the
/// local suggestions (the people of the thread, given through InitialSuggestionsBuilder); a typed
/// term filters them and asks the suggestions service for more, page by page, restricted to the
/// selected tag's entity type. A term that finds nothing raises OnPossibleMentionWillBeIgnored.
/// </summary>
public class SuggestionsViewModelComponent : MvxNotifyPropertyChanged, ISuggestionsViewModelComponent, IReloadEnabled
{
    /// <summary>
    /// Sent to the service on every LoadPageAsync call, for the first page and for later ones
    /// alike.
    /// </summary>
    private const int PageSize = 20;

    /// <summary>
    /// Sent to the service when no tag is selected; these are the same five types the tags offer.
    /// </summary>
    private static readonly EntityType[] AllTypes =
    {
        EntityType.User, EntityType.Page, EntityType.Group, EntityType.FishSpecies, EntityType.BodyOfWater,
    };

    private readonly ISuggestionsService _suggestionsService;
    private readonly ISuggestionsListItemsBuilder _listItemsBuilder;
    private readonly ILog _log;

    /// <summary>
    /// Starts empty, so a search before Build filters nothing locally and never meets null.
    /// </summary>
    private List<ISuggestionListItem> _initialSuggestions = new List<ISuggestionListItem>();
    /// <summary>
    /// Replaced on every SearchAsync and linked to _aliveToken, so ending the screen also cancels
    /// the running search. RequestMoreDataAsync uses its token too, so a new search cancels a
    /// pending more-data load.
    /// </summary>
    private CancellationTokenSource _searchCancellationTokenSource;
    private CancellationToken _aliveToken;
    private Coordinate _contextLocation;
    /// <summary>
    /// Reset to null at every new search, so paging restarts from the first page;
    /// RequestMoreDataAsync does nothing while it is null or empty.
    /// </summary>
    private string _paginationToken;
    private string _searchTerm;
    private EntityType? _searchEntityType;
    private bool _shouldDisplay;
    private bool _showSearchingMessage;

    public SuggestionsViewModelComponent(
        ISuggestionsService suggestionsService,
        ISuggestionsListItemsBuilder listItemsBuilder,
        IMessageViewModelComponent messageViewModelComponent,
        ILog log)
    {
        _suggestionsService = suggestionsService;
        _listItemsBuilder = listItemsBuilder;
        _log = log;
        MessageViewModelComponent = messageViewModelComponent;

        SearchTags = new List<ISearchTag>
        {
            new SuggestionSearchTag(Strings.Anglers, EntityType.User),
            new SuggestionSearchTag(Strings.Pages, EntityType.Page),
            new SuggestionSearchTag(Strings.Groups, EntityType.Group),
            new SuggestionSearchTag(Strings.Species, EntityType.FishSpecies),
            new SuggestionSearchTag(Strings.Waters, EntityType.BodyOfWater),
        };

        TagSelectedCommand = new FAMvxAsyncCommand<ISearchTag>(TagSelectedAsync);
        RequestMoreDataCommand = new FAMvxAsyncCommand(RequestMoreDataAsync);
        // Started without awaiting, so the command returns at once on each keystroke; the
        // cancellation at the start of SearchAsync settles overlapping runs.
        SearchCommand = new FAMvxCommand<string>(term => SearchAsync(term).FireAndForget());
        SearchCancelCommand = new FAMvxCommand(CancelSearch);
        // Passing null makes SelectTag unselect every tag and search all types again.
        ClearTagCommand = new FAMvxCommand(() => SelectTag(null).FireAndForget());
        ReloadCommand = new FAMvxAsyncCommand(() => SearchAsync(SearchTerm));
    }

    public event EventHandler<PossingMentionEventArgs>? OnPossibleMentionWillBeIgnored;

    public string SearchTerm
    {
        get => _searchTerm;
        private set => SetProperty(ref _searchTerm, value);
    }

    public EntityType? SearchEntityType
    {
        get => _searchEntityType;
        private set => SetProperty(ref _searchEntityType, value);
    }

    public bool ShouldDisplay
    {
        get => _shouldDisplay;
        private set => SetProperty(ref _shouldDisplay, value);
    }

    public bool ShowSearchingMessage
    {
        get => _showSearchingMessage;
        private set => SetProperty(ref _showSearchingMessage, value);
    }

    public string SearchingMessage => string.IsNullOrEmpty(SearchTerm) ? string.Empty : $"@{SearchTerm}";

    public FAObservableCollection<IListItem> Suggestions { get; } = new FAObservableCollection<IListItem>();

    public IReadOnlyList<ISearchTag> SearchTags { get; }

    public IMvxAsyncCommand<ISearchTag> TagSelectedCommand { get; }
    public IMvxAsyncCommand RequestMoreDataCommand { get; }
    public IMvxCommand<string> SearchCommand { get; }
    public IMvxCommand SearchCancelCommand { get; }
    public IMvxCommand ClearTagCommand { get; }
    public IMessageViewModelComponent MessageViewModelComponent { get; }

    /// <summary>
    /// Runs the current search again, after a failed one.
    /// </summary>
    public IMvxAsyncCommand ReloadCommand { get; }

    /// <summary>
    /// Each call returns a fresh builder, and nothing reaches this component until that builder's
    /// Build is called.
    /// </summary>
    public ILocalSuggestionsBuilder InitialSuggestionsBuilder() => new LocalSuggestionsBuilder(this);

    /// <summary>
    /// Must run before searching: until then _aliveToken is the default token, which never cancels,
    /// and no location is sent to the service.
    /// </summary>
    public Task Initialize(Coordinate contextLocation, CancellationToken aliveToken)
    {
        _contextLocation = contextLocation;
        _aliveToken = aliveToken;
        MessageViewModelComponent?.Initialize(this);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Shows the suggestions for a term: first the local ones that match, then the service's.
    /// </summary>
    public async Task SearchAsync(string term)
    {
        // The previous search is cancelled first, so its late page cannot be appended to the new
        // list and its finally block leaves ShowSearchingMessage alone.
        _searchCancellationTokenSource?.Cancel();
        _searchCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_aliveToken);
        var cancellationToken = _searchCancellationTokenSource.Token;

        // A null term becomes empty, so the filter and SearchingMessage treat both cases alike.
        SearchTerm = term ?? string.Empty;
        await RaisePropertyChanged(nameof(SearchingMessage));
        _paginationToken = null;
        ShouldDisplay = true;

        var args = new SuggestionsSearchArgs { SearchTerm = SearchTerm, EntityType = SearchEntityType };
        // Local items are filtered with the same term and type as the service call, so a selected
        // tag also hides local items of other types.
        var local = _initialSuggestions.Where(s => SuggestionsItemFilter.FilterSuggestion(s, args)).ToList();
        await Suggestions.SwitchToAsync(local.Cast<IListItem>().ToList(), cancellationToken);

        // For a blank term only local items are shown; no service call is made and the pagination
        // token stays null, so more-data requests do nothing.
        if (string.IsNullOrWhiteSpace(SearchTerm))
        {
            return;
        }

        try
        {
            ShowSearchingMessage = true;
            // Hiding the message first clears an error left by an earlier failed search.
            MessageViewModelComponent.ShowMessage = false;
            var remote = await LoadPageAsync(cancellationToken);
            // A newer search or a closed screen wins, and this page is dropped.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // The service may return entities already listed locally: local ids {a, b} and remote
            // ids {b, c} append only c.
            var localIds = new HashSet<string>(local.Select(l => l.Id));
            await Suggestions.AddRangeAsync(remote.Where(r => !localIds.Contains(r.Id)).Cast<IListItem>().ToList(), cancellationToken);

            // The count includes the local matches, so the event fires only when neither source
            // found anything.
            if (Suggestions.Count == 0)
            {
                OnPossibleMentionWillBeIgnored?.Invoke(this, new PossingMentionEventArgs());
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _log?.Exception(ex);
            // The message component was initialised with this component in Initialize, which is
            // how its ReloadCommand can rerun the search.
            MessageViewModelComponent.Show(ex);
        }
        finally
        {
            // Only the current search clears the flag; a cancelled one leaves it to the search
            // that replaced it.
            if (!cancellationToken.IsCancellationRequested)
            {
                ShowSearchingMessage = false;
            }
        }
    }

    private async Task RequestMoreDataAsync()
    {
        if (string.IsNullOrEmpty(_paginationToken) || string.IsNullOrWhiteSpace(SearchTerm))
        {
            return;
        }

        // Falls back to the alive token when no search source exists yet.
        var cancellationToken = _searchCancellationTokenSource?.Token ?? _aliveToken;
        // Ids come from everything shown, both local items and earlier pages, so later pages never
        // add an item twice.
        var shownIds = new HashSet<string>(Suggestions.OfType<ISuggestionListItem>().Select(s => s.Id));
        var page = await LoadPageAsync(cancellationToken);
        await Suggestions.AddRangeAsync(page.Where(p => !shownIds.Contains(p.Id)).Cast<IListItem>().ToList(), cancellationToken);
    }

    private async Task<List<ISuggestionListItem>> LoadPageAsync(CancellationToken cancellationToken)
    {
        // A selected tag sends only its own type; otherwise all five types are sent.
        var types = SearchEntityType is EntityType type ? new[] { type } : AllTypes;
        var (suggestions, paginationToken) = await _suggestionsService.SearchAsync(SearchTerm, types, _contextLocation, _paginationToken, PageSize, cancellationToken);
        // A cancelled search's page is dropped by its caller, and its token is not kept either.
        if (!cancellationToken.IsCancellationRequested)
        {
            _paginationToken = paginationToken;
        }

        // A null list counts as empty, and models the builder turns into null are dropped.
        return (suggestions ?? new List<SuggestionModel>())
            .Select(_listItemsBuilder.BuildListItem)
            .Where(i => i != null)
            .ToList();
    }

    private Task TagSelectedAsync(ISearchTag tag) => SelectTag(tag as SuggestionSearchTag);

    /// <summary>
    /// Selecting the selected tag again, or clearing, searches all kinds again.
    /// </summary>
    private async Task SelectTag(SuggestionSearchTag tag)
    {
        // Tapping the unselected Pages tag gives Page; tapping it again while it is selected gives
        // null, and then every tag is cleared.
        var entityType = tag == null || tag.Selected ? null : tag.EntityType;
        foreach (var searchTag in SearchTags.OfType<SuggestionSearchTag>())
        {
            // At most one tag ends up selected, and none when the type is null.
            searchTag.Selected = entityType != null && searchTag == tag;
        }

        SearchEntityType = entityType;
        // The current term is run again, so the list reflects the new type at once.
        await SearchAsync(SearchTerm);
    }

    /// <summary>
    /// Hides the panel and drops the term; the pagination token is kept, but RequestMoreDataAsync
    /// returns early on the empty term.
    /// </summary>
    private void CancelSearch()
    {
        _searchCancellationTokenSource?.Cancel();
        SearchTerm = string.Empty;
        ShowSearchingMessage = false;
        ShouldDisplay = false;
    }

    /// <summary>
    /// The local suggestions, once per entity, kept in the order they were added.
    /// </summary>
    private void SetInitialSuggestions(IEnumerable<ISuggestionListItem> suggestions)
    {
        // Items without an id are dropped, and for a repeated id the first one added is kept,
        // along with its handle if it had one.
        _initialSuggestions = suggestions
            .Where(s => !string.IsNullOrEmpty(s?.Id))
            .GroupBy(s => s.Id)
            .Select(g => g.First())
            .ToList();

        // While a term is active, the shown list is left as it is; the new local items apply from
        // the next search.
        if (string.IsNullOrWhiteSpace(SearchTerm))
        {
            Suggestions.SwitchToAsync(_initialSuggestions.Cast<IListItem>().ToList(), _aliveToken).FireAndForget();
        }
    }

    private static ISuggestionListItem ToListItem(string handle, FAEntity entity) => entity.Type switch
    {
        EntityType.Page => new PageSuggestionListItem(new PageEntitySuggestionSearchItem { Id = entity.Id, Name = entity.Description, Photo = entity.Photo }),
        EntityType.Group => new GroupSuggestionListItem(new GroupEntitySuggestionSearchItem { Id = entity.Id, Name = entity.Description, Photo = entity.Photo }),
        EntityType.FishSpecies => new FishSpeciesSuggestionListItem(new FishSpeciesEntitySuggestionSearchItem { Id = entity.Id, Name = entity.Description, Photo = entity.Photo }),
        EntityType.BodyOfWater => new BodyOfWaterSuggestionListItem(new BodyOfWaterEntitySuggestionSearchItem { Id = entity.Id, Name = entity.Description, Photo = entity.Photo }),
        _ => new UserSuggestionListItem(new UserEntitySuggestionSearchItem { Id = entity.Id, Name = entity.Description, Photo = entity.Photo, Handle = handle })
        {
            Subtitle = string.IsNullOrWhiteSpace(handle) ? string.Empty : $"@{handle}",
        },
    };

    private class LocalSuggestionsBuilder : ILocalSuggestionsBuilder
    {
        private readonly SuggestionsViewModelComponent _owner;
        private readonly List<ISuggestionListItem> _items = new List<ISuggestionListItem>();

        public LocalSuggestionsBuilder(SuggestionsViewModelComponent owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// A null entity is skipped, so callers can chain optional entities without checks.
        /// </summary>
        public ILocalSuggestionsBuilder AddFromIdentiy(string handle, FAEntity entity)
        {
            if (entity != null)
            {
                _items.Add(ToListItem(handle, entity));
            }

            return this;
        }

        public ILocalSuggestionsBuilder AddFromIdentiy(FAEntity entity) => AddFromIdentiy(null, entity);

        public ILocalSuggestionsBuilder AddFromIdenties(IEnumerable<FAEntity> mentions)
        {
            // A null list adds nothing.
            foreach (var mention in mentions ?? Enumerable.Empty<FAEntity>())
            {
                AddFromIdentiy(mention);
            }

            return this;
        }

        /// <summary>
        /// Build replaces any local suggestions set earlier rather than merging with them.
        /// </summary>
        public void Build() => _owner.SetInitialSuggestions(_items);
    }
}
