using RenvaRex.Core.Lists.Collections.Extensions;

namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// End result class where you can have a <see cref="FAObservableCollection{T}"/>, or any class that inherits from <see cref="IList{T}"/>, and <see cref="ApplyAsync"/> the changes you have listed.
/// </summary>
/// <param name="list">Source of the clreate to do opperations on.</param>
/// <typeparam name="T">Type of the </typeparam>
public partial class ListChanger<T>(IList<T> list) : ListChanges<T>
{
    /// <summary>
    /// Applies the changes to the list you provied in the constructor and returns the <see cref="OperationResult"/> via hte <see cref="IList{T}.CollectionChanged"/>.
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public override Task ApplyAsync(CancellationToken cancellationToken)
    {
        // Every queued action runs against copies of list, so list itself is unchanged here; only
        // the results are collected.
        List<OperationResult> results = ListChangerCore.GetCompleteResultsList(list, Operations);
        
        // ProcessList only ever assigns No, so SmartUpdate always takes a snapshot of the list.
        ListChangerCore.CanPerformBulkOperation canPerform = ListChangerCore.CanPerformBulkOperation.No;
        // Merges neighbouring results, then orders them: removals, then adds from the highest
        // index down, then refreshes, then replaces and moves.
        List<OperationResult> performedResults = ListChangerCore.ProcessList(results, ref canPerform);

        // The target list is changed and notified only here, by replaying the ordered results.
        list.SmartUpdate(performedResults, canPerform);     
        // All work above is synchronous, so the returned task is already complete.
        return Task.CompletedTask;
    }
}
