/*
 * Manages the external banner ads placed among the tackle gear items of a post. Initialize stores
 * the shared item collection and ties cleanup to the alive token. SetVisibilityToken makes a loss
 * of visibility discard every ad except visible or custom ones, SetupExternalAds gives each ad
 * item a connector from the coordinator and loader, and RefreshExternalAds asks the coordinator to
 * reload. NotifyUpdate reports a changed ad item to the collection, and DisposeAds releases the
 * loader and coordinator.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils.Items;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedPostItemGearUsedTagAdsViewModelComponent : IFeedPostItemGearUsedTagAdsViewModelComponent, IBannerAdsViewModelComponent
    {
        private IAdsLoaderFactory _adsLoaderFactory;
        private ITackleGearListItemBuilder _listItemBuilder;

        private IAdsLoader _adsLoader;
        private IAdsCoordinator<TackleGearAdItemViewModel> _adsCoordinator;

        private const string AD_UNIT = "YOUR_POST_GEAR_QUICKVIEW_AD_UNIT_ID";
        
        private FAObservableCollection<ITackleGearItemViewModel> _items;
        
        /// <summary>
        /// Keeps the current visibility registration so a newer token can replace it.
        /// </summary>
        private CancellationTokenRegistration _masterVisibleCancellationRegistration;

        public AdBannerSize AdBannerSize { get; }

        public void Initialize(
            FAObservableCollection<ITackleGearItemViewModel> items,
            CancellationToken aliveToken)
        {
            _items = items;
            
            // The registration is not kept, so cleanup runs when aliveToken is cancelled, or at
            // once if it already is.
            aliveToken.Register(DisposeAds);
        }

        public void SetVisibilityToken(CancellationToken visibleCancellationToken)
        {
            // Dropping the previous registration first leaves only the newest visibility token
            // wired to the coordinator. Before the first call the field holds a default
            // registration, and disposing it does nothing.
            _masterVisibleCancellationRegistration.Dispose();
            _masterVisibleCancellationRegistration =
                visibleCancellationToken.Register(_adsCoordinator.DiscardAdsExceptVisibleOrCustoms);
        }
        
        public void RefreshExternalAds()
        {
            _adsCoordinator.RefreshAds();
        }

        public void SetupExternalAds(
            TackleGearAdItemViewModel adItem,
            CancellationToken cancellationToken)
        {
            adItem.AdConnector = _adsCoordinator.NewConnector(_adsLoader, adItem, cancellationToken);
        }

        private void BuildAdItem(TackleGearAdItemViewModel item, Ad ad, CancellationToken cancellationToken)
        {
            _listItemBuilder.BuildAdItem(item, ad);
        }

        private async Task NotifyUpdate(TackleGearAdItemViewModel item, ConnectorState state, CancellationToken token)
        {
            // A Default state needs no redraw, so no replacement is signalled.
            if (state == ConnectorState.Default)
            {
                return;
            }

            await _items.NotifyItemReplacedAsync(item, token);
        }

        private void AdDiscarted(TackleGearAdItemViewModel item)
        {
            item.AdData = null;
        }

        private void DisposeAds()
        {
            // The loader goes back to its factory before the field is cleared; the coordinator is
            // disposed only if one exists.
            _adsLoaderFactory.Return(_adsLoader);
            _adsLoader = null;

            _adsCoordinator?.Dispose();
            _adsCoordinator = null;
            
            _listItemBuilder = null;
        }
    }
}
