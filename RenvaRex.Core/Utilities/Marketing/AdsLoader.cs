/*
 * Connectors call GetAd, ReturnAd and Preload; the platform loader answers a batch through
 * OnAdReceived for each ad, OnFailToReceiveAd for errors and OnFinishedLoading when the batch
 * ends. The two queues, the unit indexes and the loading flag are read and written only under
 * _lock, and at most one batch runs at a time. Every callback to a requester is made after the
 * lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Serves ads of one screen's ad units in request order. Ads come from the platform loader one
    /// batch at a time; an ad nobody waits for is kept for the next request, and a returned ad is
    /// served again. When a unit has no more ads the next unit is used; a failed batch answers the
    /// waiting requests with no ad. Nothing is requested for a user who gets no ads.
    /// </summary>
    public class AdsLoader : IAdsLoader
    {
        private readonly IReadOnlyList<string> _adUnits;
        private readonly IPlatformAdsLoader _platformAdsLoader;
        private readonly Func<bool> _canLoadAdsForUser;
        private readonly ILog _log;
        private readonly object _lock = new object();
        private readonly Queue<Ad> _preloadedAds = new Queue<Ad>();
        /// <summary>
        /// Requests that found no ad queued, each with its own token and callback, in arrival
        /// order.
        /// </summary>
        private readonly Queue<(CancellationToken Token, Action<Ad, CancellationToken> Callback)> _waiting = new Queue<(CancellationToken, Action<Ad, CancellationToken>)>();

        /// <summary>
        /// Index of the unit the next batch uses; reaching _adUnits.Count means every unit is used
        /// up.
        /// </summary>
        private int _adUnitIndex;
        private int _batchAdUnitIndex;
        private bool _isLoading;
        private bool _disposed;

        public AdsLoader(AdLoaderSettings settings, IPlatformAdsLoader platformAdsLoader, Func<bool> canLoadAdsForUser, ILog log)
        {
            // With no settings there are no units, so CurrentAdUnit is null and CanLoadAdsForUser
            // is false.
            _adUnits = settings?.AdUnits ?? new List<string>();
            _platformAdsLoader = platformAdsLoader;
            _canLoadAdsForUser = canLoadAdsForUser;
            _log = log;
        }

        public string CurrentAdUnit
        {
            get
            {
                lock (_lock)
                    return _adUnitIndex < _adUnits.Count ? _adUnits[_adUnitIndex] : null;
            }
        }

        /// <summary>
        /// The user check runs on every read, so a change in the user's ad status takes effect at
        /// the next request.
        /// </summary>
        public bool CanLoadAdsForUser => _canLoadAdsForUser() && CurrentAdUnit != null;

        public void Preload()
        {
            lock (_lock)
            {
                // A queued ad is enough; otherwise a batch starts unless one is already running.
                if (_preloadedAds.Count > 0)
                    return;
            }

            StartLoadingIfNeeded();
        }

        public void GetAd(CancellationToken cancellationToken, Action<Ad, CancellationToken> Callback)
        {
            Ad ad = null;
            lock (_lock)
            {
                // After Dispose the request is dropped and its callback is never called.
                if (_disposed)
                    return;

                if (_preloadedAds.Count > 0)
                    ad = _preloadedAds.Dequeue();
                else
                    _waiting.Enqueue((cancellationToken, Callback));
            }

            if (ad != null)
            {
                // With a queued ad the callback runs synchronously, before GetAd returns.
                Callback(ad, cancellationToken);
                return;
            }

            // If a batch is already running, this request waits for its ads or for the answer at
            // its end.
            StartLoadingIfNeeded();
        }

        public void ReturnAd(Ad ad)
        {
            if (ad == null)
                return;

            lock (_lock)
            {
                // After Dispose a returned ad is dropped.
                if (!_disposed)
                    _preloadedAds.Enqueue(ad);
            }
        }

        public void DiscardPreloadedAds()
        {
            // Waiting requests stay queued.
            lock (_lock)
                _preloadedAds.Clear();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
                _preloadedAds.Clear();
                // Waiting requests are dropped without their callbacks being called.
                _waiting.Clear();
            }
        }

        private void StartLoadingIfNeeded()
        {
            string adUnit;
            List<(CancellationToken Token, Action<Ad, CancellationToken> Callback)> unanswered = null;
            lock (_lock)
            {
                if (_disposed || _isLoading)
                    return;

                adUnit = _adUnitIndex < _adUnits.Count ? _adUnits[_adUnitIndex] : null;
                // With no unit left or no ads for the user, everything waiting is answered with
                // null at once; an empty queue, as from Preload, leaves nothing to answer.
                if (adUnit == null || !_canLoadAdsForUser())
                    unanswered = TakeWaiting();
                else
                {
                    _isLoading = true;
                    // Records the batch's unit so OnFailToReceiveAd moves the index at most once
                    // per batch.
                    _batchAdUnitIndex = _adUnitIndex;
                }
            }

            if (unanswered != null)
            {
                AnswerWithoutAd(unanswered);
                return;
            }

            try
            {
                // Every batch asks for unified native ads.
                _platformAdsLoader.LoadAds(new AdLoaderRequestSettings
                    {
                        AdUnit = adUnit,
                        ShouldRequestUnifiedNativeAds = true
                    },
                    OnAdReceived,
                    OnFailToReceiveAd,
                    OnFinishedLoading);
            }
            catch (Exception ex)
            {
                // If the platform call throws, the flag is cleared so a later request can start a
                // new batch, and the unit index stays where it was.
                _log.Exception(ex);
                List<(CancellationToken Token, Action<Ad, CancellationToken> Callback)> failed;
                lock (_lock)
                {
                    _isLoading = false;
                    failed = TakeWaiting();
                }

                AnswerWithoutAd(failed);
            }
        }

        private void OnAdReceived(Ad ad)
        {
            (CancellationToken Token, Action<Ad, CancellationToken> Callback) request = default;
            var hasRequest = false;
            lock (_lock)
            {
                if (_disposed)
                    return;

                while (_waiting.Count > 0)
                {
                    var next = _waiting.Dequeue();
                    // Cancelled requests are dequeued and dropped without a callback.
                    if (!next.Token.IsCancellationRequested)
                    {
                        request = next;
                        hasRequest = true;
                        break;
                    }
                }

                // With no live request the ad is kept and served by the next GetAd.
                if (!hasRequest)
                    _preloadedAds.Enqueue(ad);
            }

            if (hasRequest)
                request.Callback(ad, request.Token);
        }

        private void OnFailToReceiveAd(AdLoaderError error, string message)
        {
            // Logged before the index moves, so the message names the unit that failed.
            _log.Debug($"No ad for {CurrentAdUnit}: {error} {message}");
            // With units A and B, a batch on A (index 0, batch 0) that gets NoMoreAds twice moves
            // the index to 1 once; the second error sees 1 differ from 0 and leaves it, so B is
            // not skipped.
            lock (_lock)
            {
                // This unit is exhausted; later requests go to the next one.
                if (error == AdLoaderError.NoMoreAds && _adUnitIndex == _batchAdUnitIndex)
                    _adUnitIndex++;
            }
        }

        private void OnFinishedLoading()
        {
            bool loadAgain;
            List<(CancellationToken Token, Action<Ad, CancellationToken> Callback)> unanswered = null;
            lock (_lock)
            {
                // With units A and B, a batch on A that ended with NoMoreAds leaves index 1 and
                // batch index 0, so a live waiting request starts a batch on B; had A ended
                // without NoMoreAds, the indexes match and the waiting requests get null.
                _isLoading = false;
                // Only a batch that ran out of its unit is followed by one on the next unit.
                loadAgain = _waiting.Any(w => !w.Token.IsCancellationRequested)
                    && _adUnitIndex != _batchAdUnitIndex && _adUnitIndex < _adUnits.Count;
                // Cancelled requests still queued are answered with null here too.
                if (!loadAgain)
                    unanswered = TakeWaiting();
            }

            // StartLoadingIfNeeded takes the lock again and rechecks the flag, since another call
            // may have started a batch in between.
            if (loadAgain)
                StartLoadingIfNeeded();
            else
                AnswerWithoutAd(unanswered);
        }

        /// <summary>
        /// Called under the lock.
        /// </summary>
        private List<(CancellationToken Token, Action<Ad, CancellationToken> Callback)> TakeWaiting()
        {
            // A copy, so the callbacks can run after the lock is released.
            var waiting = _waiting.ToList();
            _waiting.Clear();
            return waiting;
        }

        private static void AnswerWithoutAd(List<(CancellationToken Token, Action<Ad, CancellationToken> Callback)> requests)
        {
            // Each request gets null with its own token.
            foreach (var (token, callback) in requests)
                callback(null, token);
        }
    }
}
