using System.Runtime.InteropServices;
using RenvaRex.Core.Lists.Collections.Extensions;

namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// A class containing most of the core functions for applying changes to a list.
/// </summary>
public static partial class ListChangerCore
{
    /// <summary>
    /// Used to determine for List (<see cref="SmartUpdate{T}"/>) and Observable Collection (<see cref="FAObservableCollectionListChangesExtensions.ApplyAsync{T}"/>) if you can perform bulk changes.
    /// </summary>
    public enum CanPerformBulkOperation
    {
        /// <summary>
        /// Undetermined, used to represent the decision, could be changed by a later operation.
        /// </summary>
        Undetermined,
        /// <summary>
        /// A need to do bulk operations has been identifyed.
        /// </summary>
        Yes,
        /// <summary>
        /// A need to do single operations has been identifyed. This usually means it is not worth doing bulk operations.
        /// </summary>
        No,
    }
    /// <summary>
    /// A collection of <see cref="OperationResult"/>, each  resprenting an operation that will be performed, causing a <see cref="IList{T}.CollectionChanged"/> to be raised.
    /// The order of actions is not the same as the order that they were created, but carefully trys to re-aranges to minimise num
    /// </summary>
    public static List<OperationResult> GetCompleteResultsList<T>(IList<T> list, IReadOnlyList<ListOperations<T>> operations)
    {
        // Removal results come first in this list, followed by all other results in queue order.
        List<OperationResult> resultsList = [];
        
        // add all remove results to the top of the list, and update their values so thay can be merged if they are next to eachother.
        // process removes in reverse order, then the remaps will always be valid, as removals would always remove higher positioned items first, thus not effecting the order of remaining items processing.
        for (int index = operations.Count - 1; index >= 0; index--)
        {
            var operation = operations[index];
            if (operation.Type != OperationType.Remove)
            {
                continue;
            }

            // Each removal runs on a fresh copy of the original list, so its indices are in terms
            // of the list before any queued change. Earlier removals are not reflected in the
            // copy, so each result is shifted down past the results collected before it that lie
            // before it; the results of one operation already follow one another.
            IReadOnlyList<OperationResult> result = operation.Action(list.ToList(), true);
            foreach (OperationResult operationResult in result)
            {
                foreach (OperationResult done in resultsList)
                {
                    if (done.StartIndex < operationResult.StartIndex)
                    {
                        operationResult.OffsetBy(-done.Count);
                    }
                }
            }

            resultsList.AddRange(result);
        }
        
        // remapping so that non Remove operations work,
        List<OperationRemaper> remapers = new();
        foreach (OperationResult operationResult in resultsList)
        {
            foreach (OperationRemaper p in operationResult.GetRemapers())
			{
                if (remapers.Count > 0)
                {
                    OperationRemaper r = remapers[^1];

                    // A zero-count remaper of the same type absorbs the new one by offsetting,
                    // instead of adding another entry.
                    if (r.Type == p.Type && r.Count == 0)
                    {
                        r.OffsetBy(p);
                    }
                    else
                    {
                        remapers.Add(p);
                    }
                }
                else
                {
                    remapers.Add(p);  
                }
            }
        }
        
        // perform non bulk operations, as in at eahc index individually
        for (int index = 0; index < operations.Count; index++)
        {
            if (operations[index].Type == OperationType.Remove)
            {
                continue;
            }
            // Non-Remove operations run in queue order, each on a fresh copy of the original list
            // with isBatch false. Removals are not reflected in that copy, so the remapers shift
            // the indices instead.
            IReadOnlyList<OperationResult> operationResults = operations[index].Action(list.ToList(), false);
            foreach (OperationResult operationResult in operationResults)
            {
                resultsList.Add(operationResult);
                foreach (OperationRemaper remaper in remapers)
                {
                    // Each removal that lies before the result, in the order they are done, moves
                    // it down by its count.
                    if (remaper.StartIndex < operationResult.StartIndex)
                    {
                        operationResult.OffsetBy(-remaper.Count);
                    }
                }
            }
        }
        return resultsList;
    }

    /// <summary>
    /// Processes a list of <see cref="OperationResult"/> by merging together those that can be done in one operation, and reordering so that insertions are done from bottom to top, and deletions are done from top to bottom
    /// </summary>
    /// <param name="results"></param>
    /// <param name="canPerform">Indicator of which type of listing is needed for this operation</param>
    /// <returns>A re-ordered list containing all operations to be performed in the correct order.</returns>
    public static List<OperationResult> ProcessList(List<OperationResult> results, ref CanPerformBulkOperation canPerform)
    {
        OperationResult[] resultsArray = results.ToArray();

        List<OperationResult> mergedResults = new List<OperationResult>(resultsArray.Length);
        // Index 0 is read unconditionally, so callers must pass at least one result.
        OperationResult lastResult = resultsArray[0];
        mergedResults.Add(lastResult);
        for (int index = 1; index < resultsArray.Length; index++)
        {
            OperationResult nextResult = resultsArray[index];
            switch (lastResult.Type)
            {
                case OperationType.Add:
                    switch (nextResult.Type)
                    {
                        case OperationType.Add:
                            // Adds merge when the next starts where the last ends. Example: Add(3,
                            // 2) and Add(5, 1) become Add(3, 3).
                            if (lastResult.StartIndex + lastResult.Count == nextResult.StartIndex)
                            {
                                lastResult.Count += nextResult.Count;
                                // The merged result is not added again, and lastResult stays the
                                // same for the next comparison.
                                continue;
                            }
                            break;
                        default:
                            // Any other mix marks the update as unable to use bulk operations.
                            canPerform = CanPerformBulkOperation.No;
                            break;
                    }
                    break;
                case OperationType.Remove:
                    switch (nextResult.Type)
                    {
                        // Two removals count as adjacent when the next starts at the same index or
                        // one lower.
                        case OperationType.Remove when lastResult.StartIndex == nextResult.StartIndex || lastResult.StartIndex - 1 == nextResult.StartIndex:
                            lastResult.OffsetBy(nextResult.StartIndex - lastResult.StartIndex);
                            lastResult.Count += nextResult.Count;
                            continue;
                        default:
                            canPerform = CanPerformBulkOperation.No;
                            break;
                    }
                    break;
                case OperationType.Replace:
                case OperationType.Move:
                case OperationType.Refresh:
                    canPerform = CanPerformBulkOperation.No;
                    break;
                default:
                    canPerform = CanPerformBulkOperation.No;
                    break;
            }
            
            mergedResults.Add(nextResult);
            lastResult = nextResult;
        }

        // Results are regrouped by type. Adds go from the highest index down so that earlier
        // inserts do not shift later ones. Example: Adds at 7 and 2 run 7 first, then 2.
        results = [];
        // perform all removes from the top down, where they do not collid with eachother
        results.AddRange(mergedResults.Where(i => i.Type == OperationType.Remove));
        // perform all add from the bottom up, where they do not collide with eachother
        results.AddRange(mergedResults.Where(i => i.Type == OperationType.Add).OrderByDescending(i => i.StartIndex).ToList());
        // perform all refreshes where they have no eyes.
        results.AddRange(mergedResults.Where(i => i.Type == OperationType.Refresh));
        // perform all replaces and moves that are needed.
        results.AddRange(mergedResults.Where(i => i.Type == OperationType.Replace || i.Type == OperationType.Move));
        
        return results;
    }

    /// <summary>
    /// Smart updates a the list.
    /// </summary>
    /// <param name="list">The list to be updated</param>
    /// <param name="results"></param>
    /// <param name="canPerform">Indicator that a full list reset is needed instead.</param>
    public static void SmartUpdate<T>(this IList<T> list, List<OperationResult> results, ListChangerCore.CanPerformBulkOperation canPerform)
	{
        // A snapshot is taken only when bulk operations are ruled out, and is used afterwards to
        // decide on a reset.
        IList<T>? copy = canPerform == ListChangerCore.CanPerformBulkOperation.No ? list.ToList() : null;
        foreach (OperationResult result in results)
        {
            // Results are replayed in the order ProcessList produced.
            ListChangerCore.ListChange<T>(list, result);
        }
        // copy is not null if we can't do bulk operations
        if (copy != null)
        {
            // if its just the same items that have been moved position wise, then we can skip this.
            if (!list.SequenceEqual(copy))
            {
                // The reset is raised after the individual changes, and only when the final
                // contents differ from the snapshot.
                list.NotifyReset();
            }
        }
    }

    /// <summary>
    /// Creates a <see cref="OperationResult"/> based off type.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static OperationResult ResultFor(OperationType type, int index, int count) =>
        type switch
        {
            OperationType.Remove => new OperationResult(OperationType.Remove, index, count),
            OperationType.Add => new OperationResult(OperationType.Add, index, count),
            OperationType.Replace => new OperationResult(OperationType.Replace, index, count),
            _ => new OperationResult(type, index, count),
        };

    /// <summary>
    /// A more intelligent way of changing the items in a list based off the data you have provided about that finalresult you wish to apply.
    /// </summary>
    /// <param name="list">List to be updated/modified.</param>
    /// <param name="setIndex">The index in <see cref="list"/> where the action should happen</param>
    /// <param name="currentCount">The count of items at <see cref="setIndex"/> to be used for the illusion of <see cref="OperationType.Refresh"/>, and working out which items need to be added and replaced.</param>
    /// <param name="newItems">The items that you want <see cref="list"/> at <see cref="setIndex"/> to dispaly instead of the current count.</param>
    /// <param name="isBatch">Is bulk ops enabled, determines the result indication list.</param>
    /// <param name="isMatch">Takes a method as to how to know if two items ar the same</param>
    /// <param name="hasUpdated">Takes a method as to how to know that the item has changed and needs to be replace</param>
    /// <returns>One or more <see cref="OperationResult"/> indicating the changes that were made for <see cref="IList{T}.CollectionChanged"/>.</returns>
    public static IReadOnlyList<OperationResult> Switch<T>(IList<T> list, int setIndex, int currentCount, IList<T> newItems, bool isBatch, Func<T, T, bool> isMatch, Func<T, T, bool> hasUpdated)
    {
        // A range covering the whole list is cleared and refilled. It is reported as one Remove of
        // currentCount and one Add of newItems.Count, whatever isBatch is. Example: 4 items to 6
        // gives Remove(0, 4) and Add(0, 6).
        if (setIndex == 0 && currentCount == list.Count)
        {
            // A full refresh is needed so just call the Reset everything.
            list.Clear();
            list.AddRange(newItems);
            return [new OperationResult(OperationType.Remove, setIndex, currentCount), new OperationResult(OperationType.Add, setIndex, newItems.Count)];
        }

        // indexForNew is the next entry in newItems, startIndex is the offset inside the range,
        // targetIndexAdd is the base for moves, and countCheck is how many original items are left
        // to examine.
        int indexForNew = 0;
        int startIndex = 0;
        int targetIndexAdd = setIndex;
        int countCheck = currentCount;

        List<OperationResult> resultsIfBatched = [];
        List<OperationResult> results = [];

        while (true)
        {
            int? match = FindIndexIn(list, setIndex + startIndex, countCheck, list[setIndex + startIndex], isMatch);
            
            // With no index from FindIndexIn, the item at this offset is removed. startIndex is
            // not advanced, so the next item slides into this offset.
            if (!match.HasValue)
            {
                results.Add(new OperationResult(OperationType.Remove, setIndex + startIndex, 1));
                list.RemoveAt(setIndex + startIndex);
                currentCount -= 1;
                countCheck -= 1;
                
                resultsIfBatched.Add(new OperationResult(OperationType.Remove, setIndex + startIndex, 1));
                if (countCheck <= 0)
                {
                    break;
                }
                continue;
            }
            
            // The item is moved when it is not already in place, and each move lowers
            // targetIndexAdd by one.
            if (startIndex != match + targetIndexAdd)
            {
                list.Move(startIndex + targetIndexAdd, match.Value);
                    
                results.Add(new OperationResult(startIndex + targetIndexAdd, match.Value));
                resultsIfBatched.Add(new OperationResult(startIndex + targetIndexAdd, match.Value));
                targetIndexAdd -= 1;
            }
            indexForNew = startIndex + 1;

            int newIndex = indexForNew + setIndex;
            // A replacement is recorded only when the items match and hasUpdated reports a change.
            // Matching, unchanged items produce no result.
            if (isMatch(list[newIndex], newItems[indexForNew]) && hasUpdated(list[newIndex], newItems[indexForNew]))
            {
                list[newIndex] = newItems[indexForNew];
                results.Add(new OperationResult(OperationType.Replace, newIndex, 1));
                resultsIfBatched.Add(new OperationResult(OperationType.Replace, newIndex, 1));
            }

            startIndex++;
            countCheck -= 1;

            // The loop ends once every original item in the range has been examined.
            if (countCheck <= 0)
            {
                break;
            }
        }

        // New items not yet handled are each matched, moved into place or inserted, one by one.
        while (newItems.Count - indexForNew > 0)
        {
            T newItem = newItems[indexForNew];
            // a check for dupliates, durring testing it appeared that any full duplicates were moved to the bottom of the local range, so any that are outside of this can be ignored
            // and performed normally.
            int? match = indexForNew < currentCount ? list.FindIndexIfIn(currentCount, newItem, isMatch) : list.IndexOf(newItem, currentCount, list.Count, isMatch);
            if (match.HasValue)
            {
                if (isMatch(list[setIndex + indexForNew], newItem))
                {
                    if (hasUpdated(list[setIndex + indexForNew], newItem))
                    {
                        list[setIndex + indexForNew] = newItem;
                        results.Add(new OperationResult(OperationType.Replace, setIndex + indexForNew, 1));
                        resultsIfBatched.Add(new OperationResult(OperationType.Replace, setIndex + indexForNew, 1));
                    }
                }
                else
                {
                    // An existing match is only moved when it lies further down than the slot
                    // being filled.
                    if (match > indexForNew)
                    {
                        list.Move(match.Value, indexForNew + setIndex);
                        results.Add(new OperationResult(match.Value, indexForNew + setIndex));
                        resultsIfBatched.Add(new OperationResult(match.Value, indexForNew + setIndex));
                    }
                }
            }
            else
            {
                // An item without a match is inserted at its slot and reported as a one-item Add.
                list.Insert(indexForNew + setIndex, newItem);
                results.Add(new OperationResult(OperationType.Add, indexForNew + setIndex, 1));
                resultsIfBatched.Add(new OperationResult(OperationType.Add, indexForNew + setIndex, 1));
            }
            
            indexForNew += 1;
        }
            
        // Both lists receive the same entries in this method, so isBatch only selects between
        // them.
        return isBatch ? resultsIfBatched : results;
    }
    
    /// <summary>
    /// Preforms the actual changes to <see cref="list"/> based off the <see cref="OperationResult"/>
    /// </summary>
    /// <param name="list">The list to perform the change on</param>
    /// <param name="op">The operation to perform</param>
    public static void ListChange<T>(IList<T> list, OperationResult op)
    {
        switch (op.Type)
        {
            case OperationType.Add:
                // The snapshot is taken before inserting. copy[op.StartIndex - 1 + (i + 1)] is
                // copy[StartIndex + i]; example: StartIndex 2 and Count 2 insert copy[2] at 2 and
                // copy[3] at 3.
                IList<T> copy = list.ToList();
                for (int i = 0; i < op.Count; i++)
                {
                    list.Insert(op.StartIndex + i, copy[op.StartIndex - 1 + (i + 1)]);
                }
                break;
            case OperationType.Remove:
                for (int i = 0; i < op.Count; i++)
                {
                    // Always removes at StartIndex because later items shift down. Example:
                    // StartIndex 3 and Count 2 remove the original items 3 and 4.
                    list.RemoveAt(op.StartIndex);
                }
                break;
            case OperationType.Replace:
                if (op.Count == 1)
                {
                    list.NotifyReplace(op.StartIndex);
                    break;
                }
                // Each repetition uses the same StartIndex.
                for (int i = 0; i < op.Count; i++)
                {
                    list.NotifyReplace(op.StartIndex);
                }
                break;
            case OperationType.Refresh:
                if (op.Count == 1)
                {
                    list.NotifyRefresh(op.StartIndex);
                    break;
                }
                for (int i = 0; i < op.Count; i++)
                {
                    list.NotifyRefresh(op.StartIndex);
                }
                break;
            case OperationType.Move:
                if (op.Count == 1)
                {
                    list.Move(op.StartIndex, op.TargetIndex);
                    break;
                }
                // Each repetition moves between the same two indices.
                for (int i = 0; i < op.Count; i++)
                {
                    list.Move(op.StartIndex, op.TargetIndex);
                }
                break;
            default:
                break;
        }
    }
}
