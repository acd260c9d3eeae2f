/*
 * Date precision levels, from Full at 0 through YearMonth to YearOnly at 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum DatePrecision
	{
		Full,
		YearMonth,
		YearOnly
	}
}
