namespace RenvaRex.Core.Models.Monetization;

/// <summary>
/// One price placeholder found in a plan text.
/// </summary>
public class PriceFormatToken
{
}
