/*
 * Numbers the subscription offer kinds explicitly, starting at 1.
 */
namespace RenvaRex.Core.Models.Accounts
{
	public enum SubscriptionOfferType
	{
		Introductory = 1,
		Promotional = 2,
		OfferCode = 3,
	}
}
