namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Password is -1 and RenvaRex is 1, and the rest follow as 2 through 7.
	/// </summary>
	public enum RegisterType
	{
		Password = -1,
		RenvaRex = 1,
		Facebook,
		Twitter,
		Instagram,
		Google,
		Apple,
		SMS
	}
}
