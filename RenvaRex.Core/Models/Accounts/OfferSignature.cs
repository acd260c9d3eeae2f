namespace RenvaRex.Core.Models.Accounts
{
	/// <summary>
	/// Backend signature for a promotional store offer.
	/// </summary>
	public class OfferSignature
	{
	}
}
