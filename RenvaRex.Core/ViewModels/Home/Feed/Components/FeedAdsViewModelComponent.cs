/*
 * Attaches externally loaded ads to feed list items. Initialize stores the shared item collection
 * and obtains a loader from the factory, and SetupExternalAds then gives each external-ad
 * placeholder in a page its position, page number and a connector from the coordinator. The
 * coordinator calls back into BuildAdItem when an ad is delivered, AdDiscarted when one is
 * dropped, and NotifyUpdate to signal a change to the collection. Initialize has to run before
 * SetupExternalAds, because the connectors use the loader and the callbacks use the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Feed;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Feed;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public partial class FeedAdsViewModelComponent : IFeedAdsViewModelComponent
{
    private readonly ILog _log;
    private readonly IPreferences _preferences;
    private readonly IAdsLoaderFactory _adsLoaderFactory;
    private readonly IFeedAdBuilder _feedAdBuilder;
    private readonly IFeedAdMetadataService _metadataService;
    private readonly IFeedListItemBuilder _feedListItemBuilder;
    private readonly IAdsCoordinator<FeedExternalAdItem> _adsCoordinator;

    private IAdsLoader _adsLoader;
    private FAObservableCollection<IFAItem> _items;
    private CancellationTokenRegistration _masterVisibleCancellationRegistration;

    public AdBannerSize AdBannerSize { get; } = new();

    public FeedAdsViewModelComponent(
        ILog log,
        IPreferences preferences,
        IAdsLoaderFactory adsLoaderFactory,
        IFeedAdBuilder feedAdBuilder,
        IFeedAdMetadataService metadataService,
        IFeedListItemBuilder feedListItemBuilder,
        IAdsCoordinator<FeedExternalAdItem> adsCoordinator)
    {
        _preferences = preferences;
        _log = log;
        _adsLoaderFactory = adsLoaderFactory;
        _feedAdBuilder = feedAdBuilder;
        _metadataService = metadataService;
        _feedListItemBuilder = feedListItemBuilder;
        _adsCoordinator = adsCoordinator;
        // The callbacks are registered once per instance, and the coordinator invokes them for
        // every connector later created in SetupExternalAds.
        adsCoordinator.Setup(3, BuildAdItem, AdDiscarted, NotifyUpdate);
        adsCoordinator.DoNotReloadAdsWhenAppComesToForeground();
    }

    public void Initialize(
        IReadOnlyList<string> adUnits,
        FAObservableCollection<IFAItem> items,
        CancellationToken aliveToken)
    {
        _items = items;
        _adsLoader = CreateAdLoader(adUnits);
        // Cancelling the alive token runs Dispose, which returns the loader to the factory and
        // disposes the coordinator.
        aliveToken.Register(Dispose);
    }

    public void SetVisibilityToken(CancellationToken visibleCancellationToken)
    {
        // Disposing the previous registration means only the latest visibility token triggers
        // discarding; on the first call the registration is the default value, whose Dispose does
        // nothing.
        _masterVisibleCancellationRegistration.Dispose();
        _masterVisibleCancellationRegistration =
            visibleCancellationToken.Register(_adsCoordinator.DiscardAdsExceptVisibleOrCustoms);
    }

    public void RefreshExternalAds()
    {
        _adsCoordinator.RefreshAds();
    }

    public void SetupExternalAds(
        IReadOnlyList<IFAItem> itemPage,
        IList<FeedItem> modelPage,
        int pageNumber,
        CancellationToken feedCancellationToken)
    {
        // Index is the placeholder's source model position within modelPage, or -1 if that model
        // is not in it; for example, ads built from models at positions 4 and 9 get AdPosition 4
        // and 9.
        var externalAdvertisements = itemPage
            .OfType<FeedExternalAdItem>()
            .Select(feedItem => new { feedItem, Index = modelPage.IndexOf(feedItem.SourceItem) });

        // Connectors are created from the last external ad of the page back to the first.
        foreach (var feedItem in externalAdvertisements.Reverse())
        {
            feedItem.feedItem.AdPosition = feedItem.Index;
            feedItem.feedItem.AdPage = pageNumber;
            feedItem.feedItem.AdConnector = _adsCoordinator.NewConnector(_adsLoader, feedItem.feedItem, feedCancellationToken);
        }
    }

    private void BuildAdItem(FeedExternalAdItem item, Ad ad, CancellationToken token)
    {
        try
        {
            // The fresh model carries only the source item's identity, so no content from an
            // earlier ad remains once the loaded ad fills it.
            var feedItem = new FeedItem
            {
                AdvertisementType = AdvertisementType.External,
                Type = item.SourceItem.Type,
                ResponseId = item.SourceItem.ResponseId,
                Id = item.SourceItem.Id
            };

            _feedAdBuilder.FillFromAd(feedItem, ad);
            _feedListItemBuilder.UpdateFeedItem(item, feedItem);

            // The metadata fetch is not awaited; the list item already shows the ad content and is
            // updated a second time if metadata arrives.
            FillExtraDataIfNeeded(ad.AdType, feedItem, item, token).FireAndForget();
        }
        catch (Exception e)
        {
            // Exceptions are logged here instead of propagating back into the coordinator's
            // callback.
            _log.Exception(e);
        }
    }

    private async Task NotifyUpdate(FeedExternalAdItem item, ConnectorState state, CancellationToken token)
    {
        // A NotChanged state sends no replace notification to the collection.
        if (state == ConnectorState.NotChanged)
            return;

        await _items.NotifyItemReplacedAsync(item, token);
    }

    private void AdDiscarted(FeedExternalAdItem item)
    {
        // Replacing the list item's model with one holding only identity fields removes the
        // discarded ad's content from it.
        var feedItem = new FeedItem
        {
            AdvertisementType = AdvertisementType.External,
            Type = item.SourceItem.Type,
            ResponseId = item.SourceItem.ResponseId,
            Id = item.SourceItem.Id
        };

        _feedListItemBuilder.UpdateFeedItem(item, feedItem);
    }

    private async Task FillExtraDataIfNeeded(AdType adType, FeedItem model, IFAItem feedListItem, CancellationToken cancellationToken)
    {
        // Only InFeed ads with a non-empty Id fetch metadata, and nothing starts if the token is
        // already cancelled.
        if (adType != AdType.InFeed 
            || string.IsNullOrEmpty(model.Id)
            || cancellationToken.IsCancellationRequested)
            return;

        var metadata = await _metadataService.GetAdMetadata(model.Id, cancellationToken);

        // Cancellation is checked again after the await, so metadata arriving after cancellation
        // does not change the item.
        if (cancellationToken.IsCancellationRequested)
            return;

        _feedAdBuilder.FillFromMetadata(model, metadata);
        _feedListItemBuilder.UpdateFeedItem(feedListItem, model);
    }

    /// <summary>
    /// The loader for the feed's ad units; Dispose gives it back to the factory.
    /// </summary>
    private IAdsLoader CreateAdLoader(IReadOnlyList<string> adUnits) =>
        _adsLoaderFactory.Create(new AdLoaderSettings { AdUnits = adUnits });

    public void Dispose()
    {
        _adsLoaderFactory.Return(_adsLoader);
        // Clearing the field keeps the returned loader from being used by this component again.
        _adsLoader = null;
        _adsCoordinator.Dispose();
    }
}
