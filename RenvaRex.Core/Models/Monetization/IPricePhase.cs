/*
 * Describes one pricing stage of a product: its cycle count, its BillingPeriod, a display price
 * string, a locale string and a decimal Price.
 */
namespace RenvaRex.Core.Models.Monetization;

public interface IPricePhase
{
    int BillingCycleCount { get; }
    BillingPeriod BillingPeriod { get; }
    string DefaultFormattedPrice { get; }
    string PriceLocale { get; }
    decimal Price { get; }
}
