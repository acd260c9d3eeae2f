using System.Collections;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.ActionList.Utils;

/// <summary>
/// One page of untyped data together with its pagination token.
/// </summary>
public interface IDataPage
{
    /// <summary>
    /// Token describing current page
    /// </summary>
    string PaginationToken { get; }
    /// <summary>
    /// Not generic; consumers cast each element.
    /// </summary>
    IEnumerable Data { get; }

    /// <summary>
    /// Is the first page
    /// </summary>
    bool IsFirst { get; }
    /// <summary>
    /// True when the page holds no data.
    /// </summary>
    bool IsEmpty { get; }
}
