/*
 * Implements the Google Play subscription store on top of the base billing connection, so
 * ConnectAsync must succeed before products are queried. GetProductsAsync queries one
 * subscription, retrying transient failures, and turns every offer into a StoreProduct split into
 * free, discount and regular price phases. PurchaseProductAsync launches the billing flow and then
 * waits on _tcsPurchase, which the overridden purchase listener completes. Reconnecting cancels
 * any purchase still waiting. FormatPrice turns a phase's micros into a localized currency string,
 * and billing support is cached in preferences.
 */
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Icu.Text;
using Android.Icu.Util;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Monetization;
using RenvaRex.Droid.Utilities.Monetization.Data;
using Plugin.CurrentActivity;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Platforms.Android;
using Application = Android.App.Application;
using Uri = Android.Net.Uri;

namespace RenvaRex.Droid.Utilities.Monetization
{
    public class PlatformStoreService : BaseAndroidStoreService, IPlatformStoreService
    {
        private readonly IPreferences _preferences;
        private readonly IBrandableCore _brandableCore;
        private readonly IUserInteraction _userInteraction;
        /// <summary>
        /// Created when a purchase starts and completed by OnPurchasesUpdated with the result and
        /// the first purchase.
        /// </summary>
        private TaskCompletionSource<(BillingResult, Purchase)> _tcsPurchase;

        /// <summary>
        /// Resolved again on every access, and throws when no activity is on top, because the
        /// billing flow needs one to show its screen.
        /// </summary>
        private Activity Activity => MvvmCross.Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity ?? throw new System.NullReferenceException("Current Activity is null, so the In App Billing has no activity to use.");
        public InAppProductPlatform Platform => InAppProductPlatform.Google;
        public PlatformStoreService(IUserInteraction userInteraction, IPreferences preferences, ILog log, IBrandableCore brandableCore) : base(log)
        {
            _preferences = preferences;
            _brandableCore = brandableCore;
            _userInteraction = userInteraction;
        }
        public override Task<bool> ConnectAsync()
        {
            // A pending purchase is canceled here, so its awaiter gets a canceled task instead of
            // waiting on a client that is being replaced.
            _tcsPurchase?.TrySetCanceled();
            _tcsPurchase = null;
            return base.ConnectAsync();
        }
        public async Task<IEnumerable<IStoreProduct>> GetProductsAsync(string planId, IEnumerable<string> productIds)
        {
            if (_billingClient == null || !_isConnected)
            {
                throw new System.InvalidOperationException("You are not connected to the Google Play App store.");
            }

            // Only planId is queried, as a subscription product. productIds is used only in the
            // "not found" error message.
            var products = new List<QueryProductDetailsParams.Product>()
            {
                QueryProductDetailsParams.Product.NewBuilder().SetProductId(planId).SetProductType("subs").Build()
            };

            var productDetailsParams = QueryProductDetailsParams.NewBuilder().SetProductList(products).Build();
            QueryProductDetailsResult result = await Execute(() =>
            {
                return _billingClient.QueryProductDetailsAsync(productDetailsParams);
            },
            r =>r.Result);
            // Only FeatureNotSupported marks billing as unsupported. Other failures leave the flag
            // true and throw below. The stored value lets IsPurchaseSupported skip its own check.
            var isBillingSupported = result.Result.ResponseCode != BillingResponseCode.FeatureNotSupported;
            _preferences.IsPurchaseSupported = isBillingSupported;
            if (!isBillingSupported)
            {
                await _userInteraction.ShowAlertSingleOptionAsync(Core.Resources.Strings.PurchaseNotSupportedTitle, Core.Resources.Strings.PurchaseNotSupportedDescription);
            }
            if (result.Result.ResponseCode != BillingResponseCode.Ok)
            {
                throw new InAppProductException($"Code = {result.Result.ResponseCode} Message = {result.Result.DebugMessage}");
            }
            if (result.ProductDetails == null)
            {
                throw new InAppProductException("No product was found for products ids " + string.Join(',', productIds));
            }

            var inAppProducts = new List<IStoreProduct>();
            foreach (var product in result.ProductDetails)
            {
                // Each offer, including a base plan with no offer id, becomes its own
                // StoreProduct.
                foreach (var offer in product.GetSubscriptionOfferDetails().ToList())
                {
                    var phases = offer.PricingPhases.PricingPhaseList.Select(BuildPhase).ToList();
                    // For example, with phases priced 0, 1.99 and 4.99 on an offer with an id,
                    // free is 0, discount is 1.99 and regular is 4.99. Without an offer id,
                    // discount is null. Phases are compared by reference, and BuildPhase makes
                    // each one a distinct object.
                    var regular = phases.Last();
                    var free = phases.FirstOrDefault(c => c.Price == 0);
                    var discount = phases.FirstOrDefault(p => offer.OfferId != null && p != free && p != regular);
                    inAppProducts.Add(new StoreProduct()
                    {
                        Id = offer.BasePlanId,
                        OfferId = offer.OfferId,
                        PlatformProduct = product,
                        ProductToken = offer.OfferToken,
                        FreePhase = free,
                        DiscountPhase = discount,
                        RegularPhase = regular
                    });
                }
            }
            return inAppProducts;
        }
        public async Task<string> PurchaseProductAsync(IStoreProduct inAppProduct)
        {
            // Products that did not come from GetProductsAsync give null instead of an exception.
            if (!(inAppProduct is StoreProduct product))
            {
                return null;
            }
            var googleProduct = product.PlatformProduct as ProductDetails;

            if (googleProduct == null)
            {
                throw new System.ArgumentException("It was not posible to extract platform product from inAppProduct");
            }

            // Created before the flow is launched, so the listener callback has a source to
            // complete.
            _tcsPurchase = new TaskCompletionSource<(BillingResult, Purchase)>();
            _log.NativeInfo(LOG_TAG, "Purchase started for plan " + product.Id);
            var productDetailsParamsList = BillingFlowParams.ProductDetailsParams.NewBuilder()
                .SetProductDetails(googleProduct).
                SetOfferToken(product.ProductToken).
                Build();

            // The user id is passed as both the account identifier and the profile identifier of
            // the flow.
            var flowParams = BillingFlowParams.NewBuilder()
                .SetProductDetailsParamsList(new List<BillingFlowParams.ProductDetailsParams> {
                    productDetailsParamsList
                })
                .SetObfuscatedAccountId(_preferences.UserId)
                .SetObfuscatedProfileId(_preferences.UserId)
                .Build();

            // The launch result is not checked. The method then waits until the purchase listener
            // fires or a reconnect cancels the wait.
            _billingClient.LaunchBillingFlow(Activity, flowParams);

            (BillingResult billingResult, Purchase purchase) = await _tcsPurchase.Task;
            _log.NativeInfo(LOG_TAG, $"Purchase finished with status : {billingResult.ResponseCode} - {billingResult.DebugMessage}");
            // A user cancelling is not logged as an error. In that case purchases is usually
            // empty, so null is returned.
            if (billingResult.ResponseCode != BillingResponseCode.Ok && billingResult.ResponseCode != BillingResponseCode.UserCancelled)

            {
                _log.Error($"Purchase failed with code {billingResult.ResponseCode}");
            }
            return purchase?.PurchaseToken;
        }
        /// <summary>
        /// Multiplies the micros by multiplier, divides by one million and rounds to two decimals.
        /// For example, 4,990,000 micros times 12 gives 59.88 in the phase's currency. Free phases
        /// give the store's own string, and a phase of another type or any failure gives an empty
        /// string.
        /// </summary>
        public string FormatPrice(IPricePhase phase, decimal multiplier)
        {

            try
            {
                if (!(phase is PricePhase p))
                {
                    return string.Empty;
                }
                if (p.PriceAmountMicros == 0)
                {
                    return p.DefaultFormattedPrice; // Avoid error on trial periods
                }
                var realPrice = (p.PriceAmountMicros * multiplier) / 1000000;
                // PriceLocale holds the currency code that BuildPhase copied in.
                var currency = Currency.GetInstance(p.PriceLocale);
                var formatter = NumberFormat.CurrencyInstance;
                formatter.MaximumFractionDigits = 2;
                formatter.Currency = currency;
                return formatter.Format(System.Math.Round((double)realPrice, 2));
            }
            catch
            {
                return string.Empty;
            }
        }
        public void ManageSubscription()
        {
            // The brand chooses which subscription id goes into the Play subscriptions page link.
            string subscriptionId = _brandableCore.IsDefaultBrand ? "renvarex_vip" : "fishingspots_vip";
            string uri = $"https://play.google.com/store/account/subscriptions?sku={subscriptionId}&package={Application.Context.PackageName}";
            var intent = new Intent(Intent.ActionView, Uri.Parse(uri));
            CrossCurrentActivity.Current.Activity.StartActivity(intent);
        }
        public bool IsPurchaseSupported()
        {
            try
            {
                bool isSupported;
                // A cached answer wins, and only the first uncached call asks the client and
                // stores the result. A null client throws, which is caught and gives false.
                if (_preferences.IsPurchaseSupported.HasValue)
                {
                    isSupported = _preferences.IsPurchaseSupported.Value;
                }
                else
                {
                    var billingResult = _billingClient.IsFeatureSupported("fff");
                    isSupported = billingResult.ResponseCode == BillingResponseCode.Ok;
                    _preferences.IsPurchaseSupported = isSupported;
                }
                return isSupported;
            }
            catch (System.Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        protected override void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases)
        {
            try
            {
                // Only the first purchase is passed on, and a null list gives a null purchase.
                _tcsPurchase?.TrySetResult((billingResult, purchases?.FirstOrDefault()));
            }
            catch (System.Exception e)
            {
                _log.Exception(e);
            }
        }
        private PricePhase BuildPhase(ProductDetails.PricingPhase p)
        {
            return new PricePhase()
            {
                PriceAmountMicros = p.PriceAmountMicros,
                PriceLocale = p.PriceCurrencyCode,
                DefaultFormattedPrice = p.FormattedPrice,
                BillingCycleCount = p.BillingCycleCount,
                BillingPeriod = BillingPeriod.FromIso8601(p.BillingPeriod) ?? BillingPeriod.Months(1)
            };
        }

        /// <summary>
        /// Runs action once and then up to MAX_RETRY_COUNT more times while the result code is
        /// transient. The last result is returned even if it still failed. For example, Error,
        /// Error and then Ok make three calls. A null BillingResult stops the loop.
        /// </summary>
        private async Task<T> Execute<T>(System.Func<Task<T>> action, System.Func<T, BillingResult> billingResultResolution)
        {
            var result = await action();
            var retryCount = 0;
            while(true)
            {
                var billingResult = billingResultResolution(result);
                if(billingResult == null || billingResult.ResponseCode == BillingResponseCode.Ok)
                {
                    break;
                }
                if (!IsRetryBillingResult<T>(billingResult, retryCount))
                {
                    break;
                }
                retryCount++;
                result = await action();
            }
            return result;
        }

        public Task<string> RedeemOffercodeAsync()
        {
            return null;
        }

        public Task<bool> RestorePurchases()
        {
            // Always reports success without contacting the store.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Treats disconnect, timeout, unavailable and generic error codes as transient, but only
        /// while retryCount is below 3.
        /// </summary>
        internal static bool IsRetryBillingResult<T>(BillingResult billingResult, int retryCount)
        {
            return (billingResult.ResponseCode == BillingResponseCode.ServiceDisconnected
                || billingResult.ResponseCode == BillingResponseCode.ServiceTimeout
                || billingResult.ResponseCode == BillingResponseCode.ServiceUnavailable
                || billingResult.ResponseCode == BillingResponseCode.Error)
                && retryCount < MAX_RETRY_COUNT;
        }
    }
}
