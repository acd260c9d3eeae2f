/*
 * A suggestions search component that holds settable initial suggestions and an observable result
 * list, with paging, clearing and searching.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Comments.Components;

public interface ISuggestionsSearchViewModelComponent
{
    IReadOnlyList<SuggestionModel> InitialSuggestions { get; set; }
    FAObservableCollection<IListItem> Suggestions { get; }
    Task PaginateAsync();
    /// <summary>
    /// ClearAsync and Search both take a master cancellation token and return an IExtendDisposable.
    /// Search also takes an execution time.
    /// </summary>
    Task<IExtendDisposable> ClearAsync(CancellationToken masterToken);
    Task<IExtendDisposable> Search(
        SuggestionsSearchArgs args,
        ExecutionTime executionTime,
        CancellationToken masterToken);
}
