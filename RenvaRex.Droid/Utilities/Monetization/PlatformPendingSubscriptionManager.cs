/*
 * Queries Play Billing for subscription purchases and keeps those whose tokens are not yet in
 * purchase history storage. It registers each one with the account service, asks the service to
 * notify, and then records the tokens so later runs skip them. Runs are throttled to one per 30
 * seconds, and logging only happens when a preference enables it. DisposeAsync disconnects from
 * the store.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Android.BillingClient.Api;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Monetization;

namespace RenvaRex.Droid.Utilities.Monetization
{
    public class PlatformPendingSubscriptionManager : BaseAndroidStoreService, IPlatformPendingSubscriptionManager
    {
        private readonly IAccountRefresherService _accountService;
        private readonly IPreferences _preferences;
        private readonly IPurchaseHistoryStorage _purchaseHistoryStorage;

        /// <summary>
        /// UTC time of the last run attempt, used for the 30-second throttle. It is written in the
        /// finally block, so failed and skipped runs also set it.
        /// </summary>
        public DateTime? _lastExecution;

        public PlatformPendingSubscriptionManager(IAccountRefresherService accountService, ILog log, IPreferences preferences, IPurchaseHistoryStorage purchaseHistoryStorage) : base(log)
        {
            _accountService = accountService;
            _preferences = preferences;
            _purchaseHistoryStorage = purchaseHistoryStorage;
        }

        public async Task AcknowlgePendingSubscriptionsIfAny()
        {
            try
            {
                var secondsRange = 30;
                // If the last run was 10 seconds ago, it is later than now minus 30 seconds, so
                // this call returns. The finally block still runs on this return, so a skipped
                // call also moves the window forward.
                if (_lastExecution.HasValue && _lastExecution > DateTime.UtcNow.AddSeconds(-secondsRange))
                {
                    Log($"Pending purchases check won't execute since it was already executed less than {secondsRange} seconds ago");
                    return;
                }

                // GetPendingPurchases throws when not connected. If connecting fails, that
                // exception is caught below and only logged.
                if (!IsConnected)
                {
                    Log("Not connected to play store, connecting");
                    await ConnectAsync();
                }

                var pendingPurchases = await GetPendingPurchases();
                Log($"Detected {pendingPurchases?.Count() ?? 0} pending purchases");

                // A null result is treated as empty. Registration runs before the empty check, so
                // each new token is registered before any notification.
                foreach (var purchase in pendingPurchases ?? Enumerable.Empty<InAppPurchase>())
                {
                    Log($"Calling RegisterPendingSubscription for purchase with token {purchase.Id}");
                    _accountService.RegisterPendingSubscription(InAppProductPlatform.Google, purchase.Id);
                }

                // With nothing new, the method neither notifies nor writes history.
                if (pendingPurchases == null || !pendingPurchases.Any())
                    return;

                Log($"Calling TryToNotifyPendingSubscriptions for pending purchases");
                _accountService.TryToNotifyPendingSubscriptions();

                // History is written only after the notify call. If that call throws, the tokens
                // stay unrecorded and are picked up again on a later run.
                foreach (var purchase in pendingPurchases)
                {
                    _purchaseHistoryStorage.Add(purchase.Id);
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so callers never see them.
                _log.Exception(exception);
            }
            finally
            {
                _lastExecution = DateTime.UtcNow;
            }
        }

        private void Log(string text)
        {
            // Every message from this class passes through here, so turning the preference off
            // silences them all.
            if (_preferences.LogPendingPurchases)
            {
                _log.NativeInfo("PENDING_PURCHASES", text);
            }
        }

        /// <summary>
        /// Returns subscription purchases whose tokens are not in history storage, each mapped to
        /// an InAppPurchase with the token as Id.
        /// </summary>
        private async Task<IEnumerable<InAppPurchase>> GetPendingPurchases()
        {
            if (_billingClient == null || !_isConnected)
            {
                throw new InvalidOperationException("You are not connected to the Google Play store.");
            }

            // "subs" limits the query to subscriptions, so one-time products are not returned.
            var purchasesQueryParams = QueryPurchasesParams.NewBuilder().SetProductType("subs").Build();

            var result = await _billingClient.QueryPurchasesAsync(purchasesQueryParams);

            var list = new List<InAppPurchase>();
            Log($"{result?.Purchases?.Count ?? 0} purchases returned");
            foreach (var purchase in result.Purchases)
            {
                Log($"Purchase with token {purchase.PurchaseToken} for product {purchase.Products.FirstOrDefault()} was acknowledged = {_purchaseHistoryStorage.Exist(purchase.PurchaseToken)}");
                // A token already in history counts as handled and is left out. ProductId is the
                // purchase's first product, or null if it has none.
                if (!_purchaseHistoryStorage.Exist(purchase.PurchaseToken))
                {
                    var inAppPurchase = new InAppPurchase()
                    {
                        Id = purchase.PurchaseToken,
                        ProductId = purchase.Products.FirstOrDefault()
                    };
                    list.Add(inAppPurchase);
                }
            }
            return list;
        }

        /// <summary>
        /// Disconnect errors are logged rather than thrown.
        /// </summary>
        public async Task DisposeAsync()
        {
            try
            {
                Log("Disconnecting from Google Play store");
                await DisconnectAsync();
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }
        }
    }
}
