/*
 * An observable list of reference-typed items whose bulk edits each reach views as one batch: the
 * work is passed to InvokeOnMainThread, OnBatchUpdate is raised with Start, Items is changed
 * inside a SuppressEvents scope, then one or two collection-changed notifications go out through
 * OnCollectionChangedAsync, and End is raised last. The higher-level operations (insert at top,
 * dedupe, remove by predicate, switch, clear) reduce to InsertAsync, AddRangeAsync or
 * ReplaceRangeAsync, which make the actual edits. ReplaceRangeAsync overwrites a window in place,
 * trims or grows its end, and picks its Add, Replace and Remove notifications from how the new
 * count compares with the window size. The cancellation token is only checked before any item is
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using MvvmCross.ViewModels;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.CustomMvx
{
    /// <summary>
    /// The class constraint lets the FirstOrDefault and LastOrDefault lookups below use null to
    /// mean no match.
    /// </summary>
    public class FAObservableCollection<T> : AsyncObservableCollection<T>, INotifyBatchUpdate where T : class
    {
        /// <summary>
        /// Raised in pairs, Start before each edit and End after it, by every operation that
        /// reaches the edit stage; RaiseBatchUpdate awaits the task carried by the args.
        /// </summary>
        public event EventHandler<BatchUpdateEventArgs> OnBatchUpdate;


        /// <summary>  
        /// Creates an empty observable list.  
        /// </summary>  
        public FAObservableCollection()
            : base()
        { }

        /// <summary>  
        /// Creates an observable list containing elements copied from the specified list.  
        /// </summary>  
        /// <param name="items">The list from which the elements are copied.</param>  
        public FAObservableCollection(IEnumerable<T> items)
            : base(items)
        { }


        /// <summary>
        /// Removes one item found by equality; an item not in the list ends the call without
        /// raising any event.
        /// </summary>
        public async Task RemoveAsync(T item, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                int i = Items.IndexOf(item);
                if (i < 0) return;

                await RaiseBatchUpdate(BatchUpdateState.Start);

                using (SuppressEvents())
                {
                    RemoveItem(i);
                }

                var changedItems = new CountList(Items, 1);
                await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, changedItems, i));
                await RaiseBatchUpdate(BatchUpdateState.End);
            });
        }


        /// <summary>
        /// Finds the first match here, then hands it to RemoveAsync, which locates it again by
        /// IndexOf.
        /// </summary>
        public async Task RemoveFirstAsync(Func<T, bool> removeWhere, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                var itemFound = Items.FirstOrDefault(removeWhere);
                if (itemFound == null) return;

                await RemoveAsync(itemFound, cancellationToken);
            });
        }


        /// <summary>
        /// Removal is done by AddRangeAsync with nothing to add and a predicate that matches the
        /// given items, so all removal logic lives there.
        /// </summary>
        public async Task RemoveItemsAsync(IList<T> items, CancellationToken cancellationToken)
        {
            await AddRangeAsync(new List<T>(), cancellationToken, i => items.Contains(i));
        }


        /// <summary>
        /// Same route as the list overload: an empty add plus removeWhere as the removal predicate.
        /// </summary>
        public async Task RemoveItemsAsync(Func<T, bool> removeWhere, CancellationToken cancellationToken)
        {
            await AddRangeAsync(new List<T>(), cancellationToken, removeWhere);
        }


        public async Task InsertTopAsync(T item, CancellationToken cancellationToken)
        {
            await InsertAsync(0, new List<T>() { item }, cancellationToken);
        }


        public async Task InsertTopAsync(IEnumerable<T> items, CancellationToken cancellationToken)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            await InsertAsync(0, items, cancellationToken);
        }


        /// <summary>
        /// Puts items at the front and, within the leading section that ends at the last item that
        /// is either incoming or matched by removeWhere, drops the removeWhere matches. Items after
        /// that section are left untouched.
        /// </summary>
        public async Task InsertTopAsync(IList<T> items, CancellationToken cancellationToken, Func<T, bool> removeWhere)
        {
            await InvokeOnMainThread(async () =>
            {
                if (items == null)
                {
                    throw new ArgumentNullException(nameof(items));
                }

                if (cancellationToken.IsCancellationRequested) return;

                // A position counts as part of the section if removeWhere matches it or it is one
                // of the incoming items; a null removeWhere only counts the incoming items.
                Func<T, bool> afterWhere = (T t) => (removeWhere?.Invoke(t) ?? false) || items.Contains(t);
                var itemsList = Items as List<T> ?? Items.ToList();
                // Example: Items [a,b,c,d], items [x], removeWhere matches b: the last match is
                // index 1, so the section covers a and b.
                int afterWhereResultIndex = itemsList.FindLastIndex(afterWhere.Invoke);
                if (afterWhereResultIndex < 0) //no empty results till end, no need for removing them.
                {
                    await InsertAsync(0, items, cancellationToken);
                    return;
                }

                // Window size for ReplaceRangeAsync, one past the last match; 2 in the example.
                int firstFalseFromEnd = afterWhereResultIndex + 1;
                var itemsUntilAfterWhereMatches = itemsList.Take(firstFalseFromEnd);
                // Keeps section items that removeWhere does not match; in the example [a,b]
                // becomes [a].
                var itemsFromLastItemInSectionToEnd = itemsUntilAfterWhereMatches.Where(t => removeWhere?.Invoke(t) != true);
                var newList = items.Concat(itemsFromLastItemInSectionToEnd).ToList();
                // newList [x,a] replaces window 0..1, giving [x,a,c,d].
                await ReplaceRangeAsync(newList, 0, firstFalseFromEnd, cancellationToken);
            });
        }



        /// <summary>
        /// Like the InsertTopAsync overload with removeWhere, but duplicates are collapsed by the
        /// element type's default equality, and a duplicate keeps the later position.
        /// </summary>
        public async Task InsertTopDistinctAsync(IList<T> items, CancellationToken cancellationToken, Func<T, bool> removeWhere = null)
        {
            await InvokeOnMainThread(async () =>
            {
                if (items == null)
                {
                    throw new ArgumentNullException(nameof(items));
                }

                if (cancellationToken.IsCancellationRequested) return;

                Func<T, bool> afterWhere = (T t) => (removeWhere?.Invoke(t) ?? false) || items.Contains(t);

                var itemsList = Items as List<T> ?? Items.ToList();
                int afterWhereResultIndex = itemsList.FindLastIndex(afterWhere.Invoke);
                if (afterWhereResultIndex < 0) //no empty results till end, no need for removing them.
                {
                    // No section to rebuild, so only duplicates within items are dropped before
                    // they go on top.
                    await InsertTopAsync(items.Distinct(), cancellationToken);
                    return;
                }

                int firstFalseFromEnd = afterWhereResultIndex + 1;
                var itemsUntilAfterWhereMatches = itemsList.Take(firstFalseFromEnd);
                // Each surviving existing item equal to an incoming one is swapped for the
                // incoming instance, so only the new object remains in the list.
                var itemsFromLastItemInSectionToEnd = itemsUntilAfterWhereMatches.Where(t => removeWhere?.Invoke(t) != true).Select(existing => MapExistingItem(items, existing));
                // Reversing, deduping and reversing back keeps the last occurrence. Example: Items
                // [a,b,c,d], items [c,x]: the section is [a,b,c], newList [c,x,a,b,c] becomes
                // [x,a,b,c], and the list ends as [x,a,b,c,d].
                var newList = items.Concat(itemsFromLastItemInSectionToEnd).Reverse().Distinct().Reverse().ToList();
                await ReplaceRangeAsync(newList, 0, firstFalseFromEnd, cancellationToken);
            });
        }


        /// <summary>
        /// Uses the last item matching afterWhere as the anchor; with no match nothing is inserted.
        /// </summary>
        public async Task InsertAfterLastAsync(Func<T, bool> afterWhere, IEnumerable<T> itemsToInsert, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                var itemFound = Items.LastOrDefault(afterWhere);
                if (itemFound == null) return;

                await InsertAfterAsync(itemFound, itemsToInsert, cancellationToken);
            });
        }


        /// <summary>
        /// A null anchor, an anchor not found, or an anchor that is already the last item all
        /// append to the end instead.
        /// </summary>
        public async Task InsertAfterAsync(T itemToIndex, IEnumerable<T> itemsToInsert, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                if (itemToIndex == null)
                {
                    await AddRangeAsync(itemsToInsert, cancellationToken);
                    return;
                }

                int i = Items.IndexOf(itemToIndex);
                // When i is the last index, inserting at i + 1 would also append, so AddRangeAsync
                // handles that case.
                if (i < 0 || i >= Items.Count() - 1)
                {
                    await AddRangeAsync(itemsToInsert, cancellationToken);
                    return;
                }

                await InsertAsync(i + 1, itemsToInsert, cancellationToken);
            });
        }


        public async Task InsertAsync(int index, T item, CancellationToken cancellationToken)
        {
            await InsertAsync(index, new List<T>() { item }, cancellationToken);
        }


        /// <summary>
        /// Inserts the items in their given order starting at index, then sends one Add
        /// notification for all of them. The items sequence is enumerated twice, once here and once
        /// inside the notification.
        /// </summary>
        public async Task InsertAsync(int index, IEnumerable<T> items, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                await RaiseBatchUpdate(BatchUpdateState.Start);

                int lastOffset = index;
                int count = 0;
                using (SuppressEvents())
                {
                    foreach (T item in items)
                    {
                        // Each item goes one slot after the previous, so [x,y] inserted at 2 lands
                        // at 2 and 3.
                        Insert(lastOffset + count++, item);
                    }
                }
                await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new CountList(items, count), index));

                await RaiseBatchUpdate(BatchUpdateState.End);
            });
        }


        public async Task AddAsync(T item, CancellationToken cancellationToken)
        {
            await AddRangeAsync(new List<T>() { item }, cancellationToken);
        }


        /// <summary>
        /// Appends items to the end; a null sequence throws before any work is passed to
        /// InvokeOnMainThread.
        /// </summary>
        public async Task AddRangeAsync(IEnumerable<T> items, CancellationToken cancellationToken)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                await RaiseBatchUpdate(BatchUpdateState.Start);

                int lastOffset = Items.Count;

                // Materialised once so the same list feeds both the Add calls and the
                // notification, which starts at the old count.
                var itemList = items.ToList();
                using (SuppressEvents())
                {
                    foreach (var item in itemList)
                    {
                        Add(item);
                    }
                }
                await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, itemList, lastOffset));

                await RaiseBatchUpdate(BatchUpdateState.End);
            });
        }


        /// <summary>
        /// Removes every removeWhere match and appends items, while keeping items out of the result
        /// that are already present from the first match onward. Positions before the first match
        /// are never touched.
        /// </summary>
        public async Task AddRangeAsync(IEnumerable<T> items, CancellationToken cancellationToken, Func<T, bool> removeWhere = null)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                var itemsList = Items as List<T> ?? Items.ToList();
                Predicate<T> afterWhere = (T t) => removeWhere?.Invoke(t) ?? false;
                // FindIndex finds the first match; everything before it fails the predicate, so
                // filtering from there on removes all matches.
                int afterWhereResultIndex = itemsList.FindIndex(afterWhere);
                if (afterWhereResultIndex < 0) //no empty results till end, no need for removing them.
                {
                    await AddRangeAsync(items.Distinct(), cancellationToken);
                    return;
                }
                // Example: Items [a,b,c,d], removeWhere matches b, items [e,c]: the tail from
                // index 1 is [b,c,d].
                var itemsUntilAfterWhereMatches = itemsList.Skip(afterWhereResultIndex);
                var itemsFromLastItemInSectionToEnd = itemsUntilAfterWhereMatches.Where(t => removeWhere?.Invoke(t) != true);
                // Filtering gives [c,d]; Union then adds only the incoming items not already
                // there, giving [c,d,e]. An incoming item equal to one before the first match is
                // not removed by this.
                var newList = itemsFromLastItemInSectionToEnd.Union(items).ToList();
                // Replaces the whole tail from index 1, so the list becomes [a,c,d,e].
                await ReplaceRangeAsync(newList, afterWhereResultIndex, itemsList.Count - afterWhereResultIndex, cancellationToken);
            });
        }


        /// <summary>
        /// The producer is only called after the cancellation check, once, inside the work passed
        /// to InvokeOnMainThread.
        /// </summary>
        public async Task SwitchToAsync(Func<IEnumerable<T>> itemsProducer, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                // Replacing the full range from 0 swaps the whole contents in one batch.
                await ReplaceRangeAsync(itemsProducer(), 0, Items.Count, cancellationToken);
            });
        }


        public async Task SwitchToAsync(IEnumerable<T> items, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                await ReplaceRangeAsync(items, 0, Items.Count, cancellationToken);
            });
        }


        /// <summary>
        /// Replaces the first item matching where with newItem; no match means no event at all.
        /// </summary>
        public async Task ReplaceFirstAsync(Func<T, bool> where, T newItem, CancellationToken cancellationToken)
        {
            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                var itemFound = Items.Where(where).FirstOrDefault();
                if (itemFound == null) return;

                // IndexOf looks the item up again by equality, so with equal duplicates the first
                // equal position is the one replaced.
                int i = Items.IndexOf(itemFound);
                if (i < 0) return;

                await RaiseBatchUpdate(BatchUpdateState.Start);

                using (SuppressEvents())
                {
                    SetItem(i, newItem);
                }

                var changedItems = new CountList(Items, 1);
                await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, changedItems, changedItems, i));

                await RaiseBatchUpdate(BatchUpdateState.End);
            });
        }


        /// <summary>
        /// Replaces the oldSize items starting at firstIndex with items. Shared positions are
        /// overwritten with SetItem, surplus old items are removed from the back of the window, and
        /// extra new items are inserted right after it.
        /// </summary>
        public async Task ReplaceRangeAsync(IEnumerable<T> items, int firstIndex, int oldSize, CancellationToken cancellationToken)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            await InvokeOnMainThread(async () =>
            {
                if (cancellationToken.IsCancellationRequested) return;

                await RaiseBatchUpdate(BatchUpdateState.Start);

                var incomingItems = items as List<T> ?? items.ToList();
                int newListCount = incomingItems.Count();
                // lastIndex is the last slot of the old window; i walks forward through the window
                // as items are written.
                int i = firstIndex, originalSize = Items.Count, lastIndex = firstIndex + oldSize - 1;

                using (SuppressEvents())
                {
                    //REMOVE TRAILING OLD ITEMS, if old > new; REMOVING OLD FROM BACK
                    while (i + newListCount <= lastIndex)
                        this.RemoveAt(lastIndex--);

                    //INSERT OR UPDATE NEW ITEMS
                    foreach (var item in incomingItems)
                    {
                        // Once i passes lastIndex the window is used up and the remaining new
                        // items are inserted, pushing later items down.
                        if (i <= lastIndex) SetItem(i++, item);
                        else Insert(i++, item);
                    }
                }

                // Same count means only overwrites happened, so one Replace covers the whole
                // window.
                if (newListCount == oldSize)
                {
                    //NOT CHANGING CHILD ITEM LIST
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, incomingItems, incomingItems, firstIndex));
                }
                else if (newListCount > oldSize && firstIndex == 0 && lastIndex < originalSize - 1) //insert at top when size of new list is bigger than old size
                {
                    // Example: Items [A,B,C], firstIndex 0, oldSize 1, items [X,Y,Z]: X overwrites
                    // A, Y and Z are inserted, giving [X,Y,Z,B,C]; this branch reports 5 - 3 = 2
                    // added at 0, then 3 replaced at 0.
                    int addedItemCount = Items.Count - originalSize;
                    var addedNewItems = new CountList(Items, addedItemCount);
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedNewItems, 0));

                    var replacedItems = new CountList(Items, newListCount);
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, replacedItems, replacedItems, 0));
                }
                else if (newListCount > oldSize)
                {
                    //CHANGING CHILD ITEM LIST - APPEND HERE
                    var addedNewItems = new CountList(Items, Items.Count - originalSize);
                    // Growth that is not at the top of a shorter window is reported as items added
                    // at the old end, followed by a Replace over the positions from firstIndex.
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedNewItems, originalSize));

                    //INSERT OR UPDATE ITEMS
                    if (originalSize - firstIndex > 0)
                    {
                        var replacedItems = new CountList(Items, originalSize - firstIndex);
                        await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, replacedItems, replacedItems, firstIndex));
                    }

                }
                else if (newListCount < oldSize && firstIndex == 0)
                {
                    //UPDATE FIRST ITEMS ONCE THEN REMOVE ITEMS - REMOVE FROM LAST
                    if (newListCount > 0)
                    {
                        // With nothing left, as when clearing, the Replace is skipped and only the
                        // Remove goes out.
                        var replacedItems = new CountList(Items, newListCount);
                        await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, replacedItems, replacedItems, 0));
                    }

                    var removedItems = new CountList(Items, oldSize - newListCount);
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItems, newListCount));
                }
                else
                {
                    //REMOVE ITEMS BEFORE SHIFT - START FROM LAST
                    int updatedCount = Items.Count;
                    // Example: Items [A,B,C,D,E], firstIndex 1, oldSize 3, items [X]: D and C are
                    // removed from the back, B becomes X, giving [A,X,E]; this reports 2 removed
                    // at 3, then 2 replaced from 1.
                    var removedItems = new CountList(Items, originalSize - updatedCount);
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItems, updatedCount));

                    //INSERT OR UPDATE ITEMS
                    var replacedItems = new CountList(Items, Items.Count - firstIndex);
                    await OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, replacedItems, replacedItems, firstIndex));
                }

                await RaiseBatchUpdate(BatchUpdateState.End);
            });
        }


        /// <summary>
        /// Replaces all contents with an empty list, which arrives as one Remove notification from
        /// index 0. On an already empty list the counts match, so an empty Replace is sent.
        /// </summary>
        public async Task ClearAsync(CancellationToken cancellationToken)
        {
            await SwitchToAsync(new List<T>(), cancellationToken);
        }

        /// <summary>
        /// IndexOf uses the element type's equality, so any incoming item equal to existing is
        /// returned in its place.
        /// </summary>
        private T MapExistingItem(IList<T> incomingItems, T existing) //added for deduping copied stream on incoming items
        {
            int incomingExistingOne = incomingItems.IndexOf(existing);
            if (incomingExistingOne >= 0)
                return incomingItems[incomingExistingOne]; //there is already same item on list, update it with incoming item, this way all copies of same object will be same

            return existing;
        }

        /// <summary>  
        /// Raises the <see cref="OnBatchUpdate" />  event.  
        /// REF: https://stackoverflow.com/questions/670577/observablecollection-doesnt-support-addrange-method-so-i-get-notified-for-each?noredirect=1&lq=1
        /// </summary>  
        /// <param name="state">State of the batch update being raised.</param>  
        protected async Task RaiseBatchUpdate(BatchUpdateState state)
        {
            // With no subscriber the batch markers are skipped and the edit goes on at once.
            if (OnBatchUpdate != null)
            {
                var args = new BatchUpdateEventArgs(state);
                OnBatchUpdate(this, args);
                // Handlers run synchronously; the edit then waits until the task carried by the
                // args completes.
                await args.Task;
            }
        }
    }
}
