/*
 * Filters tab pages by permission: admins get a copy of every page, others get the first two pages
 * plus any later page whose tag matches an available page's description.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Core.Utilities.Communities;

public class CommunityHelper : ICommunityHelper
{
    public IEnumerable<Page> GetVisiblePages(bool isAdmin, IList<IdDescription<int>> availablePages, IList<Page> allPages)
    {
        if (isAdmin)
            return new List<Page>(allPages);

        // Requires at least two pages, or indexing throws.
        var pages = new List<Page> { allPages[0], allPages[1] };

        pages.AddRange(allPages.Skip(2)
            .Where(p => availablePages?.Any(visiblePage => p.Tag == visiblePage.Description) == true));

        return pages;
    }
}
