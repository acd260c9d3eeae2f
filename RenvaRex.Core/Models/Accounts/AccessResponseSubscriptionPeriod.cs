/*
 * Lists the two subscription periods, yearly and monthly.
 */
namespace RenvaRex.Core.Models.Accounts
{
	public enum AccessResponseSubscriptionPeriod
	{
		Yearly,
		Monthly,
	}
}
