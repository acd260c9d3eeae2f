/*
 * Connectors made by NewConnector share this coordinator: before asking for an ad they check
 * CanHoldAnotherAd, and they call OnAdReceived and OnAdDiscarded when their ad changes, Notify for
 * other state changes, and Remove when disposed. The connector list is guarded by _lock, and the
 * bulk operations walk a copy of it. Setup must come before any connector asks for an ad, since
 * the limit starts at zero and CanHoldAnotherAd refuses every request until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Gives ads to list slots: each slot gets a connector, and a connector asks its loader for an ad
    /// when its slot is about to show. At most the limit given to Setup holds an ad at a time; a slot
    /// whose ad is thrown away goes back to being a placeholder through the discard callback.
    /// </summary>
    public class AdsCoordinator<TItem> : IAdsCoordinator<TItem>
    {
        private readonly List<AdConnector<TItem>> _connectors = new List<AdConnector<TItem>>();
        private readonly object _lock = new object();

        private int _adCountLimit;
        private Action<TItem, Ad, CancellationToken> _adReceived;
        private Action<TItem> _adDiscarted;
        private Func<TItem, ConnectorState, CancellationToken, Task> _notifyUpdate;
        private bool _reloadWhenAppComesToForeground = true;

        public bool AllowDelayToDisplayAd { get; set; }

        /// <summary>
        /// False once DoNotReloadAdsWhenAppComesToForeground was called.
        /// </summary>
        public bool ReloadWhenAppComesToForeground => _reloadWhenAppComesToForeground;

        public void Setup(int adCountLimit,
                          Action<TItem, Ad, CancellationToken> adReceived,
                          Action<TItem> adDiscarted,
                          Func<TItem, ConnectorState, CancellationToken, Task> notifyUpdate)
        {
            _adCountLimit = adCountLimit;
            _adReceived = adReceived;
            _adDiscarted = adDiscarted;
            _notifyUpdate = notifyUpdate;
        }

        public IAdConnector NewConnector(IAdsLoader loader, TItem item, CancellationToken cancellationToken)
        {
            var connector = new AdConnector<TItem>(this, loader, item, cancellationToken);
            lock (_lock)
            {
                _connectors.Add(connector);
            }

            // A slot whose list page is gone (a reload or a closed screen) gives its ad up.
            cancellationToken.Register(connector.Dispose);
            // If the token is already cancelled, Register runs Dispose at once, so the connector
            // returned has already left the list.
            return connector;
        }

        public void RefreshAds(Func<TItem, IAdsLoader> loaderProducer)
        {
            foreach (var connector in Connectors())
            {
                // Discarding first frees this connector's place in the count so its own new
                // request can pass; connectors the loop has not reached yet keep counting with
                // their old ads.
                connector.Discard();
                // A null producer, or one that returns null for the item, keeps the current
                // loader.
                connector.Loader = loaderProducer?.Invoke(connector.Item) ?? connector.Loader;
                // Slots not yet attached ask again when WillAttach runs.
                if (connector.IsAttached)
                {
                    connector.RequestAd();
                }
            }
        }

        public void RefreshAds() => RefreshAds(null);

        public void DiscardAds()
        {
            foreach (var connector in Connectors())
            {
                connector.Discard();
            }
        }

        public void DiscardAdsExceptVisibleOrCustoms()
        {
            // Connectors with no ad also pass this filter, and Discard does nothing for them.
            foreach (var connector in Connectors().Where(c => !c.IsVisible && c.Ad?.AdType != AdType.Custom))
            {
                connector.Discard();
            }
        }

        public void DoNotReloadAdsWhenAppComesToForeground()
        {
            _reloadWhenAppComesToForeground = false;
        }

        public void Dispose()
        {
            foreach (var connector in Connectors())
            {
                // Each Dispose discards the ad and calls Remove, which changes _connectors, so the
                // loop walks a copy.
                connector.Dispose();
            }

            lock (_lock)
            {
                _connectors.Clear();
            }
        }

        internal bool CanHoldAnotherAd()
        {
            lock (_lock)
            {
                // Only ads that have arrived count, not requests still in flight: with a limit of
                // 2 and one ad held, two connectors asking at once both pass.
                return _connectors.Count(c => c.HasAliveAd) < _adCountLimit;
            }
        }

        internal void Remove(AdConnector<TItem> connector)
        {
            lock (_lock)
            {
                _connectors.Remove(connector);
            }
        }

        internal void OnAdReceived(AdConnector<TItem> connector, Ad ad, CancellationToken cancellationToken)
        {
            // The owner's callback gets the ad before the state update, which is Visible or
            // Attached depending on the slot.
            _adReceived?.Invoke(connector.Item, ad, cancellationToken);
            Notify(connector, connector.IsVisible ? ConnectorState.Visible : ConnectorState.Attached, cancellationToken);
        }

        internal void OnAdDiscarded(AdConnector<TItem> connector)
        {
            _adDiscarted?.Invoke(connector.Item);
            // Discard carries no token, so the connector's own token is passed.
            Notify(connector, ConnectorState.Discarded, connector.CancellationToken);
        }

        internal void Notify(AdConnector<TItem> connector, ConnectorState state, CancellationToken cancellationToken)
        {
            _notifyUpdate?.Invoke(connector.Item, state, cancellationToken).FireAndForget();
        }

        private List<AdConnector<TItem>> Connectors()
        {
            lock (_lock)
            {
                // A copy taken under the lock, so callers can iterate while connectors add or
                // remove themselves.
                return _connectors.ToList();
            }
        }
    }
}
