/*
 * Picks the visible pages from all pages, given an admin flag and the available page
 * id-description pairs.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Core.Utilities.Communities
{
	public interface ICommunityHelper
	{
		IEnumerable<Page> GetVisiblePages(bool isAdmin, IList<IdDescription<int>> availablePages, IList<Page> allPages);
	}
}
