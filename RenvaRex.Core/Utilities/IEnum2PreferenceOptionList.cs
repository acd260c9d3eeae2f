/*
 * Converts enum type T to preference options, with an optional selected int.
 */
using RenvaRex.Core.Models.Profile;
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities
{
	public interface IEnum2PreferenceOptionList
	{
		List<PreferenceOption> Convert<T>(int? selected = null);
	}
}
