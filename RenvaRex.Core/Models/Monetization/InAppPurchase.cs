namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// A purchase the store reports: Id is its purchase token.
/// </summary>
public class InAppPurchase
{
    public string Id { get; set; }
    public string ProductId { get; set; }
}
