/*
 * Paged detail view state: the current page index and the list of pages.
 */
using System.Collections.Generic;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Droid.Views
{
    public interface IBasePagedEntityDetailView
    {
        int PageIndex { get; set; }

        IReadOnlyList<Page> Pages { get; set; }
    }
}
