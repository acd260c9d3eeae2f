/*
 * A store price phase that keeps its amount in micros. Price casts to decimal before dividing by
 * one million, so 1990000 micros reads as 1.99 with no integer truncation.
 */
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Droid.Utilities.Monetization
{
    public class PricePhase : IPricePhase
    {
        public int BillingCycleCount { get; set; }
        public BillingPeriod BillingPeriod { get; set; }
        public string DefaultFormattedPrice { get; set; }
        public string PriceLocale { get; set; }
        public decimal Price => (decimal)PriceAmountMicros / 1000000;
        public long PriceAmountMicros { get; set; }
    }
}
