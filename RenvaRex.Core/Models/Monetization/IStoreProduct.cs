namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// One store offer of a subscription plan with its optional free, discounted and regular phases.
/// </summary>
public interface IStoreProduct
{
    string Id { get; }
    string OfferId { get; }
    string ProductToken { get; }
    IPricePhase FreePhase { get; }
    IPricePhase DiscountPhase { get; }
    IPricePhase RegularPhase { get; }
}
