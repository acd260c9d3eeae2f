/*
 * Returns an int within a range given by minValue and maxValue.
 */
namespace RenvaRex.Core.Utilities
{
	public interface ITRandom
	{
		int Next(int minValue, int maxValue);
	}
}
