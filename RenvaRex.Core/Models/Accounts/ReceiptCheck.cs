namespace RenvaRex.Core.Models.Accounts
{
	/// <summary>
	/// Backend result of a store receipt validation.
	/// </summary>
	public class ReceiptCheck
	{
	}
}
