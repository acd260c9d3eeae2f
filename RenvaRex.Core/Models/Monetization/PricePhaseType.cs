/*
 * Marks whether a price phase is regular or discounted.
 */
namespace RenvaRex.Core.Models.Monetization;

public enum PricePhaseType
{
    Regular,
    Discount
}
