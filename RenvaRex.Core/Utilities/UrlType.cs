/*
 * Link kinds: External 1 and Internal 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum UrlType
	{
		External = 1,
		Internal = 2
	}
}
