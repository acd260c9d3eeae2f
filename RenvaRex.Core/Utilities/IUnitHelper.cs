/*
 * Returns a unit string for a given string value.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Utilities
{
	public interface IUnitHelper
	{
		string GetUnit(string value);
	}
}
