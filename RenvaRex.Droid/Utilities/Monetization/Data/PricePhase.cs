/*
 * One pricing phase of a store offer, with the amount held as micros.
 */
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Droid.Utilities.Monetization.Data
{
    public class PricePhase : IPricePhase
    {
        public int BillingCycleCount { get; set; }
        public BillingPeriod BillingPeriod { get; set; }
        public string DefaultFormattedPrice { get; set; }
        public string PriceLocale { get; set; }
        /// <summary>
        /// Divides by one million, so 4990000 micros gives 4.99.
        /// </summary>
        public decimal Price => (decimal)PriceAmountMicros / 1000000;
        public long PriceAmountMicros { get; set; }
    }
}
