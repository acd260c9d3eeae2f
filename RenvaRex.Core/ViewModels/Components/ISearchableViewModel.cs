/*
 * Search state added to the search actions: the term, whether results exist, and search mode. The
 * generic form also exposes results of a reference type T.
 */
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Components;

/// <inheritdoc />
public interface ISearchableViewModel : ISearchableActionsViewModel
{
    string SearchTerm { get; set; }
    bool HasSearchResults { get; }
    bool IsSearchMode { get; }
}

/// <inheritdoc />
public interface ISearchableViewModel<T> : ISearchableViewModel, ISearchableActionsViewModel
    where T: class
{
    FAObservableCollection<T> SearchItems { get; }
}
