/*
 * Runs a feed's quick discovery row. It fetches the entities from the feed service, keeps them in
 * _entities, and puts only those of the selected type on QuickDiscoveryListItem. Initialize must
 * run first, since it supplies the cancellation token used by loads and list updates.
 * LoadQuickDiscoveryIfNeeded fetches again only after MarkAsStale or Reset, and Reset also clears
 * the row. Selecting a type, opening an entity and removing a recommendation all work on
 * _entities, and each selection rebuilds the shown list from it, so these changes persist across
 * type switches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

/// <summary>
/// The quick discovery row of a feed: the anglers, groups and pages of the user (and those
/// recommended), shown one kind at a time. It loads once, and again after it was marked stale.
/// </summary>
public class QuickDiscoveryViewModelComponent : IQuickDiscoveryViewModelComponent
{
    /// <summary>
    /// Order in which a type is picked when the previous selection no longer has entities: anglers,
    /// then groups, then pages.
    /// </summary>
    private static readonly EntityType[] Kinds = { EntityType.User, EntityType.Group, EntityType.Page };

    private readonly IFeedService _feedService;
    private readonly IDetailsNavigationService _detailsNavigationService;
    private readonly ILog _log;

    private List<QuickDiscoveryEntity> _entities = new List<QuickDiscoveryEntity>();
    /// <summary>
    /// Holds the default token until Initialize stores the feed's token.
    /// </summary>
    private CancellationToken _cancellationToken;
    /// <summary>
    /// Set only by a successful fetch. _isStale asks for a refetch without hiding the current
    /// entities.
    /// </summary>
    private bool _isLoaded;
    private bool _isStale;

    public QuickDiscoveryViewModelComponent(IFeedService feedService, IDetailsNavigationService detailsNavigationService, ILog log)
    {
        _feedService = feedService;
        _detailsNavigationService = detailsNavigationService;
        _log = log;

        RecommendationRemoveCommand = new FAMvxCommand<QuickDiscoveryEntityItem>(RemoveRecommendation);
        // Fire-and-forget is used here because ShowEntityAsync logs its own failures.
        ItemSelectedCommand = new FAMvxCommand<QuickDiscoveryEntityItem>(item => ShowEntityAsync(item).FireAndForget());
        EntityTypeSelectedCommand = new FAMvxCommand<EntityType>(type => SelectTypeAsync(type).FireAndForget());
    }

    public QuickDiscoveryListItem QuickDiscoveryListItem { get; } = new QuickDiscoveryListItem { Id = "QuickDiscovery" };

    public IMvxCommand<QuickDiscoveryEntityItem> RecommendationRemoveCommand { get; }

    public IMvxCommand<QuickDiscoveryEntityItem> ItemSelectedCommand { get; }

    public IMvxCommand<EntityType> EntityTypeSelectedCommand { get; }

    /// <summary>
    /// Every feed shows the same entities; the token bounds the loads.
    /// </summary>
    public void Initialize(FeedsType feedType, CancellationToken cancellationToken)
    {
        // The feed type is not used.
        _cancellationToken = cancellationToken;
    }

    public async Task LoadQuickDiscoveryIfNeeded()
    {
        if (_isLoaded && !_isStale)
        {
            return;
        }

        var item = QuickDiscoveryListItem;
        item.IsLoading = true;
        // The full loading indicator shows only before the first successful load. A stale refresh
        // keeps the entities on screen and only sets IsLoading.
        item.ShowLoadingIndicator = !_isLoaded;
        try
        {
            // A null result becomes an empty list.
            _entities = (await _feedService.GetQuickDiscoveryEntities(_cancellationToken))?.ToList() ?? new List<QuickDiscoveryEntity>();
            _isLoaded = true;
            _isStale = false;

            item.HasAnyAnglerEntity = _entities.Any(e => e.Type == EntityType.User);
            item.HasAnyGroupEntity = _entities.Any(e => e.Type == EntityType.Group);
            item.HasAnyPageEntity = _entities.Any(e => e.Type == EntityType.Page);

            // Keeps the selected type while it still has entities; otherwise takes the first kind
            // in Kinds that does. Example: Group was selected and the new data holds only users
            // and pages, so User is chosen. With no entities at all, FirstOrDefault yields
            // default(EntityType).
            var type = item.SelectedEntityType is EntityType selected && _entities.Any(e => e.Type == selected)
                ? selected
                : Kinds.FirstOrDefault(k => _entities.Any(e => e.Type == k));
            await SelectTypeAsync(type);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _log?.Exception(ex);
        }
        finally
        {
            item.IsLoading = false;
            item.ShowLoadingIndicator = false;
        }
    }

    public void MarkAsStale()
    {
        // Only sets the flag. Entities stay shown until the next LoadQuickDiscoveryIfNeeded
        // refetches them.
        _isStale = true;
    }

    public void Reset()
    {
        _isLoaded = false;
        _isStale = false;
        _entities = new List<QuickDiscoveryEntity>();
        QuickDiscoveryListItem.SelectedEntityType = null;
        QuickDiscoveryListItem.HasAnyAnglerEntity = false;
        QuickDiscoveryListItem.HasAnyGroupEntity = false;
        QuickDiscoveryListItem.HasAnyPageEntity = false;
        // The clear is fire-and-forget and may finish after Reset returns. With SelectedEntityType
        // null, the next load picks its type from Kinds.
        QuickDiscoveryListItem.SelectedTypeEntities.SwitchToAsync(new List<QuickDiscoveryEntityItem>(), _cancellationToken).FireAndForget();
    }

    private async Task SelectTypeAsync(EntityType type)
    {
        QuickDiscoveryListItem.SelectedEntityType = type;
        // Built afresh from _entities on each call, so read flags and removals made earlier still
        // show after switching back to a type.
        var items = _entities.Where(e => e.Type == type).Select(ToItem).ToList();
        await QuickDiscoveryListItem.SelectedTypeEntities.SwitchToAsync(items, _cancellationToken);
    }

    private async Task ShowEntityAsync(QuickDiscoveryEntityItem item)
    {
        if (item == null)
        {
            return;
        }

        try
        {
            // Both the shown item and its model are marked, so the flag survives the next rebuild
            // in SelectTypeAsync.
            item.IsRead = true;
            var entity = _entities.FirstOrDefault(e => e.Id == item.Id);
            if (entity != null)
            {
                entity.IsRead = true;
            }

            await _detailsNavigationService.ShowDetailsAsync(new FAEntity { Id = item.Id, Type = item.Type, Description = item.Name });
        }
        catch (Exception ex)
        {
            _log?.Exception(ex);
        }
    }

    private void RemoveRecommendation(QuickDiscoveryEntityItem item)
    {
        // Only recommended entities can be removed; null items are ignored.
        if (item == null || !item.IsRecommendation)
        {
            return;
        }

        // Removed from the model list as well, so it does not come back on a type switch. A later
        // reload brings it back if the service still returns it.
        _entities.RemoveAll(e => e.Id == item.Id);
        QuickDiscoveryListItem.SelectedTypeEntities.RemoveAsync(item, _cancellationToken).FireAndForget();
    }

    private static QuickDiscoveryEntityItem ToItem(QuickDiscoveryEntity entity) => new QuickDiscoveryEntityItem
    {
        Id = entity.Id,
        Name = entity.Name,
        Photo = entity.Photo,
        Type = entity.Type,
        IsRecommendation = entity.IsRecommendation,
        IsRead = entity.IsRead,
        IsVIP = entity.IsVIP,
        ActivityCount = entity.ActivityCount,
    };
}
