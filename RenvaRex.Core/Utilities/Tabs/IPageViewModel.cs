/*
 * Exposes a read-only list of pages and the current page index.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Tabs;

public interface IPageViewModel
{
    IReadOnlyList<Page> Pages { get; }
    int PageIndex { get; }
}
