/*
 * Lists a struct type T as int id-description pairs, optionally localized.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Utilities
{
	public interface IEnumHelper
	{
		IList<IdDescription<int>> ToIDDescriptionList<T>(bool localize = false)
			where T : struct;
	}
}
