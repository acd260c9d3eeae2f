namespace RenvaRex.Core.Models.Accounts
{
	/// <summary>
	/// An amount with the symbol of its currency, as in "$" and 59.99.
	/// </summary>
	public class SubscriptionPrice
	{
		public decimal Value { get; set; }
		public string CurrencySymbol { get; set; }
	}
}
