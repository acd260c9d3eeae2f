using System.Threading;
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// One list slot's link to its ad: when the slot is about to show, the loader is asked for an ad
    /// (if the user gets ads and the coordinator allows another); disposing gives the ad up.
    /// </summary>
    public class AdConnector<TItem> : IAdConnector
    {
        private readonly AdsCoordinator<TItem> _coordinator;
        private bool _isRequesting;
        private bool _disposed;

        public AdConnector(AdsCoordinator<TItem> coordinator, IAdsLoader loader, TItem item, CancellationToken cancellationToken)
        {
            _coordinator = coordinator;
            Loader = loader;
            Item = item;
            CancellationToken = cancellationToken;
        }

        public TItem Item { get; }

        public IAdsLoader Loader { get; set; }

        public CancellationToken CancellationToken { get; }

        public Ad Ad { get; private set; }

        public bool IsAttached { get; private set; }

        public object AttachedObject { get; set; }

        public bool HasAliveAd => Ad != null;

        public bool IsVisible { get; set; }

        public void WillAttach(AdListDirection direction)
        {
            IsAttached = true;
            RequestAd();
        }

        public void DidAttach(AdListDirection direction)
        {
            IsAttached = true;
            _coordinator.Notify(this, HasAliveAd ? ConnectorState.Attached : ConnectorState.NotChanged, CancellationToken);
        }

        public void Preload(AdListDirection direction)
        {
            if (!_disposed && Loader?.CanLoadAdsForUser == true)
            {
                _coordinator.Notify(this, ConnectorState.Preloading, CancellationToken);
                Loader.Preload();
            }
        }

        /// <summary>
        /// Asks the loader for an ad unless one is held or on its way, the slot is gone, the user
        /// gets no ads, or the coordinator already gave out its limit.
        /// </summary>
        internal void RequestAd()
        {
            if (_disposed || HasAliveAd || _isRequesting || CancellationToken.IsCancellationRequested
                || Loader?.CanLoadAdsForUser != true || !_coordinator.CanHoldAnotherAd())
            {
                return;
            }

            _isRequesting = true;
            Loader.GetAd(CancellationToken, (ad, token) =>
            {
                _isRequesting = false;
                if (ad == null || _disposed || token.IsCancellationRequested)
                {
                    if (ad != null)
                    {
                        Loader?.ReturnAd(ad);
                    }

                    return;
                }

                Ad = ad;
                _coordinator.OnAdReceived(this, ad, token);
            });
        }

        /// <summary>
        /// Gives the ad back to the loader and turns the slot into a placeholder again.
        /// </summary>
        internal void Discard()
        {
            if (Ad == null)
            {
                return;
            }

            var ad = Ad;
            Ad = null;
            Loader?.ReturnAd(ad);
            _coordinator.OnAdDiscarded(this);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            Discard();
            _disposed = true;
            _coordinator.Remove(this);
        }
    }
}
