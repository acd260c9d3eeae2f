/*
 * Coordinates ads across items of type TItem. Setup supplies an ad count limit and callbacks for
 * received ads, discarded ads and state updates. NewConnector makes a connector for each item from
 * a loader. Ads can be refreshed, optionally with a new loader for each item, or discarded
 * entirely or except visible or custom ones.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdsCoordinator<TItem> : IDisposable
    {
        bool AllowDelayToDisplayAd { set; get; }
        /// <summary>
        /// notifyUpdate receives an item and its ConnectorState and returns a Task. adReceived
        /// receives the item, the Ad and a CancellationToken.
        /// </summary>
        void Setup(int adCountLimit,
                   Action<TItem, Ad, CancellationToken> adReceived,
                   Action<TItem> adDiscarted,
                   Func<TItem, ConnectorState, CancellationToken, Task> notifyUpdate);
        IAdConnector NewConnector(IAdsLoader loader, TItem item, CancellationToken cancellationToken);
        void RefreshAds(Func<TItem, IAdsLoader> loaderProducer);
        void RefreshAds();
        void DiscardAds();
        void DiscardAdsExceptVisibleOrCustoms();
        void DoNotReloadAdsWhenAppComesToForeground();
    }
}
