namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// A discount the backend attaches to a plan.
/// </summary>
public class PlanDiscount
{
}
