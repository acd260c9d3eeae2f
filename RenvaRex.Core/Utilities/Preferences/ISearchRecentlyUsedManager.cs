/*
 * Keeps recent searches per search type, storing either plain terms or typed model objects, and
 * returns them as RecentlyUsedSearch entries.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Preferences;

public interface ISearchRecentlyUsedManager
{
    void Add(SearchType type, string term);
    void Add<TModel>(SearchType type, TModel model) where TModel : class;

    void Remove<TModel>(SearchType type, RecentlyUsedSearch<TModel> item) where TModel : class;

    /// <summary>
    /// max defaults to 30 when not passed.
    /// </summary>
    IList<RecentlyUsedSearch<TModel>> Get<TModel>(SearchType type, int max = 30) where TModel : class;
}
