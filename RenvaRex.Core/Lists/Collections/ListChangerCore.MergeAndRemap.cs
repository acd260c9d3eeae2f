/*
 * Turns raw OperationResult sequences into a compact, ordered change list, and computes the diff
 * that replaces a list range with new items. Adjacent compatible operations are merged, and a
 * Remove directly followed by an Add at the same index becomes a Replace plus any leftover. In
 * batch mode, indexes are first remapped through each result's remapers and the output is sorted
 * by Type. Merged-away operations have Count set to 0 and are filtered out at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.Lists.Collections;

public static partial class ListChangerCore
{
    public static IReadOnlyList<OperationResult> OrderMergeBatchFilter(this IEnumerable<OperationResult> operations, bool isBatch)
    {
        if (isBatch)
            return OrderMergeBatchFilterBatched(operations);

        return OrderMergeBatchFilterSequential(operations);
    }

    /// <summary>
    /// The merged sequence must be materialized with ToList. MergeSequencialUpdates changes Count
    /// values as it enumerates, so enumerating it again would merge a second time, and the
    /// remapping must change the same objects that are then rearranged.
    /// </summary>
    private static IReadOnlyList<OperationResult> OrderMergeBatchFilterBatched(IEnumerable<OperationResult> operations)
    {
        var reordered = MergeSequencialUpdates(operations).ToList();
        RemapOperationsForBatch(reordered.SelectMany(c => c.GetRemapers()).ToList());

        return ListChangerCore.RearrengeSequentialUpdates(reordered)
            .OrderBy(c => (int)c.Type)
            .Where(c => c.Count > 0)
            .ToList();
    }

    /// <summary>
    /// Sequential mode keeps the merged order as it is, with no remapping and no sort by Type.
    /// </summary>
    private static IReadOnlyList<OperationResult> OrderMergeBatchFilterSequential(IEnumerable<OperationResult> operations)
    {
        return MergeSequencialUpdates(operations)
            .RearrengeSequentialUpdates()
            .Where(c => c.Count > 0)
            .ToList();
    }

    #region Remaping

    /// <summary>
    /// Remove remapping runs over every remaper. Add remapping then runs only over those of type
    /// FinalIndex, after their positions have been adjusted for removals.
    /// </summary>
    public static void RemapOperationsForBatch(IReadOnlyList<OperationRemaper> allOperations)
    {
        RemapBatchedRemove(allOperations);
        RemapBatchedAdd(allOperations.Where(c => c.Type == OperationRemaperType.FinalIndex).ToList());
    }

    /// <summary>
    /// For each remaper i, any later OriginalIndex remaper at or after i's tracked index is offset
    /// by i. A later one that lies before that index instead lowers the tracked index by its count
    /// times MultiplierFor(i), so further comparisons see i's position after that earlier change.
    /// </summary>
    public static void RemapBatchedRemove(IReadOnlyList<OperationRemaper> results)
    {
        var count = results.Count;
        for (int i = 0; i < count; i++)
        {
            var fromDataPoint = results[i];
            var currentIndex = fromDataPoint.StartIndex;
            for (int o = i + 1; o < count; o++)
            {
                var other = results[o];
                if (other.Type == OperationRemaperType.OriginalIndex)
                {
                    if (other.StartIndex >= currentIndex)
                    {
                        other.OffsetBy(fromDataPoint);
                    }
                    else
                    {
                        currentIndex -= (other.Count * other.MultiplierFor(fromDataPoint));
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each remaper i, every earlier remaper whose StartIndex is at or after i's StartIndex is
    /// offset by i. Remaper i itself is shifted only later, by the remapers that come after it.
    /// </summary>
    public static void RemapBatchedAdd(IReadOnlyList<OperationRemaper> results)
    {
        var count = results.Count;
        for (int i = 0; i < count; i++)
        {
            var fromDataPoint = results[i];

            for (int o = 0; o < i; o++)
            {
                var other = results[o];
                if (other.StartIndex >= fromDataPoint.StartIndex)
                {
                    other.OffsetBy(fromDataPoint);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Adjacent Add runs and adjacent Replace runs join into one. For example, Add 5×2 followed by
    /// Add 7×3 becomes Add 5×5. Two operations of the same Type at the same StartIndex also join.
    /// The absorbed operation is not yielded, and its Count is set to 0.
    /// </summary>
    public static IEnumerable<OperationResult> MergeSequencialUpdates(this IEnumerable<OperationResult> allOperations)
    {
        OperationResult? previous = null;
        foreach (var operation in allOperations)
        {
            var hasMerged =
                previous != null &&
                operation != null &&
                ((previous.Type == operation.Type && previous.StartIndex == operation.StartIndex) ||
                (previous.Type == OperationType.Replace && operation.Type == OperationType.Replace && operation.StartIndex == previous.StartIndex + previous.Count) ||
                (previous.Type == OperationType.Add && operation.Type == OperationType.Add && operation.StartIndex == previous.StartIndex + previous.Count));

            // This covers removes issued from the end backwards: Remove 10×2 followed by Remove
            // 8×2 becomes Remove 8×4.
            bool hasReverseMerged = previous?.Type == OperationType.Remove && operation?.Type == OperationType.Remove && (previous.StartIndex - operation.Count == operation.StartIndex);


            if (hasMerged)
            {
                // Two replaces or refreshes of the same rows tell those rows once; the others add up.
                previous!.Count = previous.Type is OperationType.Replace or OperationType.Refresh && previous.StartIndex == operation!.StartIndex
                    ? Math.Max(previous.Count, operation.Count)
                    : previous.Count + operation!.Count;
                operation.Count = 0;
            }
            else if (hasReverseMerged)
            {
                previous!.StartIndex = operation!.StartIndex;
                previous!.Count += operation!.Count;
                operation.Count = 0;
            }
            else
            {
                // The pair cannot merge, so the pending operation is final and the current one
                // becomes the new merge candidate.
                if (previous != null)
                    yield return previous;

                previous = operation;
            }
        }

        if (previous != null)
        {
            yield return previous;
        }
    }

    /// <summary>
    /// A Remove followed directly by an Add at the same index becomes a Replace of the smaller
    /// count, plus the leftover. For example, Remove 4×3 then Add 4×5 gives Replace 4×3 and Add
    /// 7×2. Remove 4×5 then Add 4×2 gives Replace 4×2 and Remove 6×3.
    /// </summary>
    public static IEnumerable<OperationResult> RearrengeSequentialUpdates(this IEnumerable<OperationResult> allOperations)
    {
        OperationResult? previous = null;
        foreach (var operation in allOperations)
        {
            var hasMerged = previous?.Type == OperationType.Remove && operation?.Type == OperationType.Add && operation.StartIndex == previous.StartIndex;

            if (hasMerged)
            {
                var currentIndex = operation!.StartIndex;
                var addCount = operation!.Count;
                var removeCount = previous!.Count;
                var mergeCount = Math.Min(addCount, removeCount);
                var offsetIndex = currentIndex + mergeCount;
                // Neither original operation is yielded, and clearing previous stops the next
                // operation from pairing with them.
                previous = null;

                yield return new OperationResult(OperationType.Replace, operation!.StartIndex, mergeCount);
                if (addCount > removeCount)
                {
                    yield return new OperationResult(OperationType.Add, offsetIndex, addCount - mergeCount);
                }
                else if (removeCount > addCount)
                {
                    yield return new OperationResult(OperationType.Remove, offsetIndex, removeCount - mergeCount);
                }

            }
            else
            {
                if (previous != null)
                    yield return previous;

                previous = operation;
            }
        }

        if (previous != null)
        {
            yield return previous;
        }
    }

    /// <summary>
    /// Diffs list[listOffset, listOffset+listCount) against newItems and returns the index
    /// operations that turn the old range into the new one. Every index in the results, including
    /// mapped new indexes, is shifted by listOffset.
    /// </summary>
    public static IReadOnlyList<OperationResult> Switch<T>(
        List<T> list,
        int listOffset,
        int listCount,
        IList<T> newItems,
        bool supportReordering,
        Func<T, T, bool> isMatch,
        Func<T, T, bool> hasUpdated)
    {
        List<OperationResult> operations = new List<OperationResult>();
        List<(int oldIndex, int newIndex)> mapping = new List<(int oldIndex, int newIndex)>(listCount);

        var listEnd = listOffset + listCount;
        int lastMatchedNewIndex = -1;

        for (int oldIndex = listOffset; oldIndex < listEnd; oldIndex++)
        {
            var oldItem = list[oldIndex];
            // Without reordering, the search starts after the last matched new index, so matches
            // keep their relative order.
            var ourStart = supportReordering ? 0 : (lastMatchedNewIndex + 1);

            for (int newIndex = ourStart; newIndex < newItems.Count; newIndex++)
            {
                int offsetNewIndex = newIndex + listOffset;
                // This skips new items that are already claimed, so no new item matches two old
                // items. The check matters when reordering restarts every search at 0.
                if (mapping.Any(c => c.newIndex == offsetNewIndex))
                    continue;

                var newItem = newItems[newIndex];

                if (isMatch(oldItem, newItem))
                {
                    lastMatchedNewIndex = newIndex;
                    mapping.Add((oldIndex, offsetNewIndex));

                    if (hasUpdated(oldItem, newItem))
                    {
                        operations.Add(new OperationResult(offsetNewIndex));
                        break;
                    }

                    // An unchanged match writes the old instance into the caller's newItems list,
                    // so existing objects are kept in place of equal new ones.
                    newItems[newIndex] = list[oldIndex];
                    break;
                }
            }
        }

        if (supportReordering)
        {
            // With reordering, each matched pair whose old and new index differ adds a two-index
            // result.
            foreach (var item in mapping.Where(c => c.newIndex != c.oldIndex))
            {
                operations.Add(new OperationResult(item.oldIndex, item.newIndex));
            }
        }

        var oldAdded = 0;
        var oldRemoved = 0;

        var firstUnmatchedItem = 0;

        // Positions before the smallest matched old or new index are counted as replaced. For
        // example, if the first match is old 2 and new 3 with offset 0, the result is Replace 0×2.
        // With no matches, both values equal listOffset and no Replace is added.
        var unmatchedBottomNewItems = mapping.Count > 0 ? mapping.Min(c => c.newIndex) : listOffset;
        var unmatchedBottomOldItems = mapping.Count > 0 ? mapping.Min(c => c.oldIndex) : listOffset;

        var firstUnmatchedOldIndex = Math.Min(unmatchedBottomNewItems, unmatchedBottomOldItems);
        if (firstUnmatchedOldIndex > listOffset)
        {
            firstUnmatchedItem += firstUnmatchedOldIndex;
            operations.Add(new OperationResult(OperationType.Replace, listOffset, firstUnmatchedOldIndex - listOffset));
        }

        var effectiveOffsetNew = firstUnmatchedOldIndex - 1;
        var effectiveOffsetOld = firstUnmatchedOldIndex - 1;

        // Matched old and new indexes are sorted separately and zipped. The gap before each pair
        // becomes a Remove on the old side and an Add on the new side. For example, for old
        // [A,B,C] and new [A,X,C], the pair (2,2) gives Remove 1×1 and Add 1×1.
        var orderedOldEnumerable = mapping.Select(c => c.oldIndex).OrderBy(c => c);
        var orderedNewEnumerable = mapping.Select(c => c.newIndex).OrderBy(c => c);

        foreach (var z in orderedOldEnumerable.Zip(orderedNewEnumerable))
        {
            var oldMatchIndex = z.First;
            var newMatchIndex = z.Second;

            var unmatchedItemsInOld = oldMatchIndex - effectiveOffsetOld - 1;
            var unmatchedItemsInNew = newMatchIndex - effectiveOffsetNew - 1;

            if (unmatchedItemsInOld > 0)
            {
                // Subtracting oldRemoved moves the Remove index to the list left after the earlier
                // removes.
                operations.Add(new OperationResult(OperationType.Remove, effectiveOffsetOld + 1 - oldRemoved, unmatchedItemsInOld));
                oldRemoved += unmatchedItemsInOld;
            }

            if (unmatchedItemsInNew > 0)
            {
                operations.Add(new OperationResult(OperationType.Add, effectiveOffsetNew + 1, unmatchedItemsInNew));
                oldAdded += unmatchedItemsInNew;
            }

            effectiveOffsetOld = oldMatchIndex;
            effectiveOffsetNew = newMatchIndex;
        }

        // The unmatched tails overlap as a Replace of the shorter length, and the rest becomes an
        // Add or a Remove. For example, an old tail of 3 and a new tail of 1 give Replace ×1 and
        // then Remove ×2.
        var unmatchedTopOldItems = listCount + listOffset - effectiveOffsetOld - 1;
        var unmatchedTopNewItems = newItems.Count + listOffset - effectiveOffsetNew - 1;

        var unchangedItems = Math.Min(unmatchedTopNewItems, unmatchedTopOldItems);
        if (unchangedItems > 0)
        {
            operations.Add(new OperationResult(OperationType.Replace, effectiveOffsetOld + 1, unchangedItems));
        }

        effectiveOffsetOld += unchangedItems;
        effectiveOffsetNew += unchangedItems;
        unmatchedTopOldItems -= unchangedItems;
        unmatchedTopNewItems -= unchangedItems;

        if (unmatchedTopNewItems > 0)
        {
            operations.Add(new OperationResult(OperationType.Add, effectiveOffsetNew + 1, unmatchedTopNewItems));
        }
        else if (unmatchedTopOldItems > 0)
        {
            operations.Add(new OperationResult(OperationType.Remove, effectiveOffsetOld + 1 - oldRemoved, unmatchedTopOldItems));
        }

        // A new Guid tags every operation from this call as one group.
        var uniqueId = Guid.NewGuid();
        foreach (var operation in operations)
        {
            operation.OperationGroup = uniqueId;
        }

        // The stable sort by numeric Type keeps the order of creation within each Type.
        return operations.OrderBy(c => (int)c.Type).ToList();
    }
}
