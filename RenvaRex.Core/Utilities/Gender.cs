/*
 * Male is 1, and Female follows implicitly as 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum Gender
	{
		Male = 1,
		Female
	}
}
