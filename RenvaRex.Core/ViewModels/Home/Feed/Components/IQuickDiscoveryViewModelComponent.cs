/*
 * Quick discovery component for a feed: Initialize takes the feed type and a token,
 * LoadQuickDiscoveryIfNeeded loads, MarkAsStale and Reset adjust its state, and its commands
 * remove a recommendation, select an item or pick an entity type.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface IQuickDiscoveryViewModelComponent
{
    QuickDiscoveryListItem QuickDiscoveryListItem { get; }
    IMvxCommand<QuickDiscoveryEntityItem> RecommendationRemoveCommand { get; }
    IMvxCommand<QuickDiscoveryEntityItem> ItemSelectedCommand { get; }
    IMvxCommand<EntityType> EntityTypeSelectedCommand { get; }
    void Initialize(FeedsType feedType, CancellationToken cancellationToken);
    Task LoadQuickDiscoveryIfNeeded();
    void MarkAsStale();
    void Reset();
}
