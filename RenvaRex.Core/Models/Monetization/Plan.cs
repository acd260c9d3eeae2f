namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// A membership plan offered by the backend.
/// </summary>
public class Plan
{
}
