/*
 * Feed scopes: Global 0, Local 1 and Following 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum FeedsType
	{
		Global = 0,
		Local = 1,
		Following = 2
	}
}
