/*
 * Attaches ad connectors to the ad items of an activity list and releases the ad loader and
 * coordinator when the list's lifetime ends. Initialize must run first, since it stores the item
 * collection and registers the cleanup on the alive token. Each new page goes through
 * SetupExternalAds, which gives every FAListAdItem on it a connector from the coordinator, tied to
 * that page's cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    public class ActivityAdsViewModelComponent : IActivityAdsViewModelComponent
    {
        private IAdsLoaderFactory _adsLoaderFactory;
        private IListItemBuilder _listItemBuilder;

        private const string AD_UNIT = "AD_UNIT_ID_PLACEHOLDER";
   
        private IAdsLoader _adsLoader;
        private IAdsCoordinator<FAListAdItem> _adsCoordinator;
        private FAObservableCollection<IFAItem> _items;

        private CancellationTokenRegistration _masterVisibleCancellationRegistration;

        public AdBannerSize AdBannerSize { get; }

        public void Initialize(FAObservableCollection<IFAItem> items, CancellationToken aliveToken)
        {
            _items = items;

            // When the alive token is cancelled, DisposeAds runs; if the token is already
            // cancelled, it runs at once inside this call.
            aliveToken.Register(DisposeAds);
        }

        public void SetVisibilityToken(CancellationToken visibleCancellationToken)
        {
            // Drops the callback bound to the previous visibility token so only the latest token
            // triggers discarding; disposing the default registration before the first call does
            // nothing.
            _masterVisibleCancellationRegistration.Dispose();
            _masterVisibleCancellationRegistration = visibleCancellationToken.Register(_adsCoordinator.DiscardAdsExceptVisibleOrCustoms);
        }

        public void RefreshExternalAds()
        {
            _adsCoordinator.RefreshAds();
        }

        public void SetupExternalAds(IReadOnlyList<IFAItem> pageItems, CancellationToken cancellationToken)
        {
            var adItems = pageItems.OfType<FAListAdItem>();

            foreach (var adItem in adItems)
            {
                adItem.AdConnector = _adsCoordinator.NewConnector(_adsLoader, adItem, cancellationToken);
            }
        }

        private void BuildAdItem(FAListAdItem item, Ad ad, CancellationToken token)
        {
            _listItemBuilder.BuildAdItem(item, ad);
        }

        private async Task NotifyUpdate(FAListAdItem item, ConnectorState state, CancellationToken token)
        {
            // A discarded ad needs no redraw, so only the other states replace the item in the
            // collection.
            if(state == ConnectorState.Discarded)
                return;

            await _items.NotifyItemReplacedAsync(item, token);
        }

        private void AdDiscarted(FAListAdItem item)
        {
            item.AdData = null;
        }

        private void DisposeAds()
        {
            // The loader goes back to its factory rather than being dropped, then each reference
            // is cleared.
            _adsLoaderFactory.Return(_adsLoader);
            _adsLoader = null;

            _adsCoordinator?.Dispose();
            _adsCoordinator = null;

            _listItemBuilder = null;
        }
    }
}
