/*
 * Bundles a store product's identifiers, its Google Play Billing ProductDetails and up to three
 * price phases (free, discount, regular) behind Core's IStoreProduct.
 */
using RenvaRex.Core.Models.Monetization;
using Android.BillingClient.Api;

namespace RenvaRex.Droid.Utilities.Monetization
{
    public class StoreProduct : IStoreProduct
    {
        public string Id { get; set; }
        public string OfferId { get; set; }
        public string ProductToken { get; set; }
        public ProductDetails PlatformProduct { get; set; }
        public IPricePhase FreePhase { get; set; }
        public IPricePhase DiscountPhase { get; set; }
        public IPricePhase RegularPhase { get; set; }
    }
}
