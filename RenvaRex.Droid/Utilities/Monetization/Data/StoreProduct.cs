/*
 * Carries a store product's ids and offer token, its Play Billing ProductDetails, and free,
 * discount and regular price-phase slots behind the shared IStoreProduct contract.
 */
using Android.BillingClient.Api;
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Droid.Utilities.Monetization.Data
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
