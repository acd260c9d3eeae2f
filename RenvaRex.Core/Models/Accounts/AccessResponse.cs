namespace RenvaRex.Core.Models.Accounts
{
	/// <summary>
	/// Backend answer to a store subscription check; carries the signed CDN token and its expiry.
	/// </summary>
	public class AccessResponse
	{
		public string CdnProcessed { get; set; }
		public long CdnExpiration { get; set; }
	}
}
