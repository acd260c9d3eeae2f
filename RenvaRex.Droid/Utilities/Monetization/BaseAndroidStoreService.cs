/*
 * Opens and tracks a connection to the Google Play billing client and gives purchase updates to
 * subclasses through a virtual hook. ConnectAsync builds a new client, starts the connection and
 * returns a task that the two connection callbacks complete. If setup fails or the service
 * disconnects, the callbacks call ConnectAsync again, up to MAX_RETRY_COUNT times. Each call
 * replaces the shared _tcsConnect, and a timer cancels the current one after TIMEOUT_MS.
 * DisconnectAsync releases the client and clears _isConnected.
 */
using Android.BillingClient.Api;
using Android.Content;
using Android.Media;
using RenvaRex.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Application = Android.App.Application;

namespace RenvaRex.Droid.Utilities.Monetization
{
    public abstract class BaseAndroidStoreService
    {
        protected const string LOG_TAG = "Billing";
        protected const int TIMEOUT_MS = 20_000;
        /// <summary>
        /// Caps reconnect attempts here, and also caps query retries in the derived store service.
        /// </summary>
        protected const int MAX_RETRY_COUNT = 3;
        protected BillingClient _billingClient;
        protected BillingClient.Builder _billingClientBuilder;
        /// <summary>
        /// Replaced on every ConnectAsync call and completed by whichever connection callback
        /// finishes first.
        /// </summary>
        protected TaskCompletionSource<bool> _tcsConnect;
        protected readonly ILog _log;

        protected bool _isConnected;
        /// <summary>
        /// Shared by both connection callbacks and incremented before each reconnect, so together
        /// they get three retries in all.
        /// </summary>
        protected int _retryConnectionCount;
        protected Context Context => Application.Context;
        public bool IsConnected { get { return _isConnected; } }

        public BaseAndroidStoreService(ILog log)
        {
            _log = log;
        }

        public virtual Task<bool> ConnectAsync()
        {
            // Cancels a connection attempt that is still pending, so anything awaiting it does not
            // hang once the new attempt replaces it.
            _tcsConnect?.TrySetCanceled();
            _tcsConnect = new TaskCompletionSource<bool>();
            // After 20 seconds this cancels whatever _tcsConnect holds at that moment, and a setup
            // result arriving later is then ignored.
            var cts = new CancellationTokenSource(TIMEOUT_MS);
            cts.Token.Register(() =>
            {
                _tcsConnect.TrySetCanceled();
            });

            _billingClientBuilder = BillingClient.NewBuilder(Context);
            // Purchase results from the billing flow reach the virtual OnPurchasesUpdated, where a
            // subclass can pick them up.
            _billingClientBuilder.SetListener(OnPurchasesUpdated);

            _billingClient = _billingClientBuilder.EnablePendingPurchases().Build();
            // The first callback reports the setup result and the second runs when the service
            // connection drops.
            _billingClient.StartConnection(OnConnectionSetupFinished, OnConnectionDisconnected);
            return _tcsConnect.Task;
        }
        /// <summary>
        /// Stop the current connection if there is any.
        /// </summary>
        public virtual Task DisconnectAsync()
        {
            try
            {
                _billingClientBuilder?.Dispose();
                _billingClientBuilder = null;
                // The connection is ended before the client is disposed, because ending it after
                // disposal would act on a released object.
                _billingClient?.EndConnection();
                _billingClient?.Dispose();
                _billingClient = null;
                _isConnected = false;
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
            return Task.CompletedTask;
        }
        protected virtual void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases)
        {
            //Overloaded with no implementation for inheritance
        }

        /// <summary>
        /// This is async void because it is a native callback, so every exception is caught and
        /// logged here instead of escaping.
        /// </summary>
        private async void OnConnectionSetupFinished(BillingResult billingResult)
        {
            try
            {
                // A canceled task means the timeout fired or a newer attempt took over, so this
                // result is dropped.
                if (_tcsConnect.Task.IsCanceled)
                {
                    return;
                }
                _log.NativeInfo(LOG_TAG, $"Billing Setup Finished : {billingResult.ResponseCode} - {billingResult.DebugMessage}");
                _isConnected = billingResult.ResponseCode == BillingResponseCode.Ok;
                // For example, a first failed setup with the count at 0 raises it to 1 and
                // reconnects. After three retries a further failure falls through to the error
                // log.
                if (!_isConnected && _retryConnectionCount < MAX_RETRY_COUNT)
                {
                    _retryConnectionCount++;
                    await ConnectAsync();
                    return;
                }
                if(!_isConnected)

                {
                    _log.Error($"It was not possible to stablish a connection with Google Play App store." +
                        $"Code = {billingResult.ResponseCode} Message = {billingResult.DebugMessage}");
                }
                _tcsConnect?.TrySetResult(_isConnected);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        private async void OnConnectionDisconnected()
        {
            try
            {
                _log.NativeInfo(LOG_TAG, "Connection not established, disconnected");
                if (_retryConnectionCount < MAX_RETRY_COUNT)
                {
                    _retryConnectionCount++;
                    await ConnectAsync();
                    return;
                }
                // Once retries run out, the attempt completes with the last known connection
                // state.
                _tcsConnect?.TrySetResult(_isConnected);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }
    }
}
