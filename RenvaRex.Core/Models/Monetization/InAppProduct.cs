namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// A purchasable membership offer: a plan, its discount and the store product combined.
/// </summary>
public class InAppProduct
{
}
