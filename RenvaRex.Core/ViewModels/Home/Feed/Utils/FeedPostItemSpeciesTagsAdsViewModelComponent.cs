/*
 * Runs the external banner ads that sit among a post's species tag entries in a shared IFAItem
 * collection. Initialize records that collection and schedules DisposeAds for when the alive token
 * is cancelled. A visibility token makes the coordinator discard ads that are neither visible nor
 * custom, SetupExternalAds attaches a coordinator connector to each FAListAdItem, and
 * RefreshExternalAds reloads through the coordinator. NotifyUpdate announces a changed ad item as
 * replaced so the list rebinds it, and AdDiscarted clears its AdData.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedPostItemSpeciesTagsAdsViewModelComponent : IFeedPostItemSpeciesTagsAdsViewModelComponent, IBannerAdsViewModelComponent
    {
        private IAdsLoaderFactory _adsLoaderFactory;
        private IListItemBuilder _listItemBuilder;

        private IAdsLoader _adsLoader;
        private IAdsCoordinator<FAListAdItem> _adsCoordinator;

        private const string AD_UNIT = "YOUR_POST_SPECIES_QUICKVIEW_AD_UNIT_ID";
        
        private FAObservableCollection<IFAItem> _items;
        
        /// <summary>
        /// Held so that each new visibility token can detach the one before it.
        /// </summary>
        private CancellationTokenRegistration _masterVisibleCancellationRegistration;

        public AdBannerSize AdBannerSize { get; }

        public void Initialize(
            FAObservableCollection<IFAItem> items,
            CancellationToken aliveToken)
        {
            _items = items;
            
            // Cleanup is bound to aliveToken alone; if it is already cancelled, DisposeAds runs
            // immediately.
            aliveToken.Register(DisposeAds);
        }

        public void SetVisibilityToken(CancellationToken visibleCancellationToken)
        {
            // Disposing first keeps a single active visibility hook. On the first call the default
            // registration is disposed, which does nothing.
            _masterVisibleCancellationRegistration.Dispose();
            _masterVisibleCancellationRegistration =
                visibleCancellationToken.Register(_adsCoordinator.DiscardAdsExceptVisibleOrCustoms);
        }
        
        public void RefreshExternalAds()
        {
            _adsCoordinator.RefreshAds();
        }

        public void SetupExternalAds(
            FAListAdItem adItem,
            CancellationToken cancellationToken)
        {
            adItem.AdConnector = _adsCoordinator.NewConnector(_adsLoader, adItem, cancellationToken);
        }

        private void BuildAdItem(FAListAdItem item, Ad ad, CancellationToken cancellationToken)
        {
            _listItemBuilder.BuildAdItem(item, ad);
        }

        private async Task NotifyUpdate(FAListAdItem item, ConnectorState state, CancellationToken token)
        {
            // Nothing is signalled for the Default state.
            if (state == ConnectorState.Default)
            {
                return;
            }

            await _items.NotifyItemReplacedAsync(item, token);
        }

        private void AdDiscarted(FAListAdItem item)
        {
            item.AdData = null;
        }

        private void DisposeAds()
        {
            // The loader is handed back to the factory, then the coordinator is disposed if set,
            // and every reference is cleared.
            _adsLoaderFactory.Return(_adsLoader);
            _adsLoader = null;

            _adsCoordinator?.Dispose();
            _adsCoordinator = null;
            
            _listItemBuilder = null;
        }
    }
}
