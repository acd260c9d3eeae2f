using RenvaRex.Core.Lists.Collections.Extensions;

namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// Provides a system for Appending, Replacing and Removing items in a list whilst keeping track of these changes, so that when the changes are applied it can be done in a somewhat optimised way.
/// If you're needing to edit large quantities of items in a list. appending just one item then clearing the back to the way it was before will do all the work for you!!!
/// 
/// Create a <see cref="ListChangesBuilder{T}"/> object, apply your changes which are queued up. 
/// Then once <see cref="ApplyAsync"/> is called the list will be edited acordingly and a <see cref="IList{T}.CollectionChanged"/> will be raised if the list implements <see cref="IListChanged"/> with full details of the chages.
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public class ListChanges<T> : IChangesBuiderMixed<T>, IChangesBuilderReplaces<T>, IChangesBuilderRemoves<T>, IChangesBuiderAdds<T>, IChangesBuilder<T>, IListChangerApplyer<T>
{
    /// <summary>
    /// Operations are kept in call order and none runs until ApplyAsync.
    /// </summary>
    private List<Operation> _operations = new();

    /// <summary>
    /// A readonly list ov <see cref="ListOperations{T}"/> that is waiting to be applied
    /// </summary>
    public IReadOnlyList<ListOperations<T>> Operations => _operations;

    public class Operation(OperationType type, Func<List<T>, bool, IReadOnlyList<OperationResult>> action) 
        : ListOperations<T>(type, action);

    /// <summary>
    /// Creates a <see cref="ListChangesBuilder{T}"/> object that you can queue changes to. 
    /// </summary>
    /// <returns></returns>
    public static ListChanges<T> Builder() => new();

    /// <summary>
    /// Appends item(s) created by <see cref="itemProducer"/> at <see cref="position"/> location.
    /// </summary>
    /// <param name="position">A <see cref="ListPosition{T}"/> object that when acted upon will give the insert index.</param>
    /// <param name="itemProducer">Method that creates the item(s) to append. (index, list.Count)</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, T> itemProducer) =>
        Run(OperationType.Add, position, (index, list) =>
        {
            // itemProducer receives the insert index and the count before the insert.
            list.Insert(index, itemProducer(index, list.Count));
            return 1;
        });
        
    /// <summary>
    /// Appeneds <see cref="item"/> at <see cref="position"/> location.
    /// </summary>
    /// <param name="position">A <see cref="ListPosition{T}"/> object that when acted upon will give the insert index.</param>
    /// <param name="item">Item to append.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuiderAdds<T> Add(ListPosition<T> position, T item) =>
        Run(OperationType.Add, position, (index, list) =>
        {
            list.Insert(index, item);
            return 1;
        });
        
    /// <summary>
    /// Appends <see cref="IEnumerable{T}"/> <see cref="items"/> at <see cref="position"/> location.
    /// </summary>
    /// <param name="position">A <see cref="ListPosition{T}"/> object that when acted upon will give the insert index.</param>
    /// <param name="itemProducer">Method that creates the <see cref="IEnumerable{T}"/> <see cref="items"/> to append. (index, list.Count)</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, IEnumerable<T>> itemProducer) =>
        Run(OperationType.Add, position, (index, list) =>
        {
            int count = list.Count;
            // The count is read before the insert, so the reported count is the list's growth. An
            // empty sequence reports 0 and Run drops the result.
            list.InsertRange(index, itemProducer(index, count));
            return list.Count - count; // use count in case it is Lazy Loaded, or some other Queryable as we are triggering the Enumerator during this.
        });
        
    /// <summary>
    /// Appends <see cref="IEnumerable{T}"/> <see cref="items"/> at <see cref="position"/> location.
    /// </summary>
    /// <param name="position">A <see cref="ListPosition{T}"/> object that when acted upon will give the insert index.</param>
    /// <param name="items"><see cref="IEnumerable{T}"/> items to append.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuiderAdds<T> Add(ListPosition<T> position, IEnumerable<T> items) =>
        Run(OperationType.Add, position, (index, list) =>
        {
            int count = list.Count;
            list.InsertRange(index, items);
            return list.Count - count; // use count in case it is Lazy Loaded, or some other Queryable as we are triggering the Enumerator during this.
        });
    
    /// <summary>
    /// Indicator that the item at <see cref="position"/> has been updated and should be refreshed. IE if some of the properties used to create the item have changed, however the item is still the same obejct.
    /// </summary>
    /// <param name="position">Location of the object that should be refreshed</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderReplaces<T> ItemReplaced(ListPosition<T> position) => Run(OperationType.Replace, position, (_, _) => 1);

    /// <summary>
    /// Indicator that the item at <see cref="position"/> has been updated and should be refreshed. IE if some of the properties used to create the item have changed, however the item is still the same obejct.
    /// </summary>
    /// <param name="position">Location of the object that should be refreshed</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderReplaces<T> ItemRefreshed(ListPosition<T> position) => Run(OperationType.Refresh, position, (_, _) => 1);

    /// <summary>
    /// Replace the item at <see cref="position"/> with <see cref="item"/>
    /// </summary>
    /// <param name="position">Location of the object that should be replaced</param>
    /// <param name="item">The new item</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderReplaces<T> Replace(ListPosition<T> position, T item) =>
        Run(OperationType.Replace, position, (index, list) =>
        {
            // A replacement is always reported as a single item.
            list[index] = item;
            return 1;
        });

    /// <summary>
    /// This is registered as a Replace, so it runs in the pass after all removals.
    /// </summary>
    public IChangesBuiderAdds<T> ReplaceOrAdd(ListPosition<T> replacePosition, ListPosition<T> addPosition, T item)
    {
        _operations.Add(new(OperationType.Replace,
            (list, _) =>
            {
                // The replace position takes priority; addPosition is only searched when the item
                // to replace is not found. If neither is found, nothing changes and no result is
                // returned.
                int replaceIdx = replacePosition.FindIndex(list);
                if (replaceIdx >= 0)
                {
                    list[replaceIdx] = item;
                    return [ListChangerCore.ResultFor(OperationType.Replace, replaceIdx, 1)];
                }
                int addIdx = addPosition.FindIndex(list);
                if (addIdx >= 0)
                {
                    list.Insert(addIdx, item);
                    return [ListChangerCore.ResultFor(OperationType.Add, addIdx, 1)];
                }
                return [];
        }));

        return this;
    }

    /// <summary>
    /// Replaces <see cref="items"/> at <see cref="position"/>. If the count of the <see cref="items"/> is different from the count at <see cref="position"/> the <see cref="ListChanger{T}.ApplyAsync"/> will appended, or remove the difference from the list.
    /// </summary>
    /// <param name="position">Location where the replace happens</param>
    /// <param name="items">Items to append in place</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderReplaces<T> Replace(ListPosition<T> position, IEnumerable<T> items)
    {
        // Items are materialised once, when the change is queued; null counts as empty.
        IReadOnlyList<T> itemsList = items as IReadOnlyList<T> ?? items?.ToList() ?? [];
        switch (itemsList.Count)
        {
            // No items turns the replace into a removal of the item at position.
            case 0:
                Remove(position);
                break;
            case 1:
                Replace(position, itemsList[0]);
                break;
            default:
                T item = itemsList[0];
                Replace(position, item);
                // The rest are inserted after the first item, which is located again when
                // applying. Example: [a, b, c] puts a at position, then b and c directly after it.
                Add(ListPosition<T>.ItemPos(item).Next(), itemsList.Skip(1));
                break;
        }
        return this;
    }

    /// <summary>
    /// Remove a item at a specific index found by <see cref="ListPosition{T}"/>
    /// </summary>
    /// <param name="position">Location of the object to delete</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderRemoves<T> Remove(ListPosition<T> position) => 
        Run(OperationType.Remove, position, (index, list) =>
        {
            list.RemoveAt(index);
            return 1;
        });

    /// <summary>
    /// The position is searched again after every removal until nothing matches, so every match is
    /// removed, each as its own one-item Remove result.
    /// </summary>
    public IChangesBuilderRemoves<T> RemoveAll(ListPosition<T> position) =>
        RunAll(OperationType.Remove, position,(index, list) =>
        {
            list.RemoveAt(index);
            return 1;
        });

    public IChangesBuilderRemoves<T> RemoveAll(ListRange<T> range)
    {
        _operations.Add(new(OperationType.Remove,
            (list, _) =>
            {
                (int index, int count) = range.FindStartCount(list);
                // The range is found against the list as it is when the action runs.
                if (index < 0 || count < 0)
                {
                    return [];
                }
                list.RemoveRange(index, count);
                return [ListChangerCore.ResultFor(OperationType.Remove, index, count)];
            }));
        return this;
    }

    /// <summary>
    /// Remove all items in the list
    /// </summary>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuiderAdds<T> Clear() =>
        Run(OperationType.Remove, ListPosition<T>.Top(), (_, list) =>
        {
            // The count is read before clearing, so the result covers every removed item.
            int count = list.Count;
            list.Clear();
            return count;
        });

    /// <summary>
    /// Moves an item at location of the <see cref="from"/> to the location of <see cref="to"/> found using a <see cref="ListPosition{T}"/>
    /// </summary>
    /// <param name="from">Location of the object to be moved.</param>
    /// <param name="to">New location of the object.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuiderAdds<T> Move(ListPosition<T> from, ListPosition<T> to)
    {
        // The move is registered as an Add, so it runs in the pass after all removals.
        _operations.Add(new(OperationType.Add,
            (list, isBatch) =>
            {
                int fromIndex = from.FindIndex(list);
                // Both indices are found before the item is taken out, so toIndex refers to
                // positions before the removal.
                int toIndex = to.FindIndex(list);
                if (fromIndex < 0 || toIndex < 0)
                {
                    return [];
                }

                T item = list[fromIndex];
                list.RemoveAt(fromIndex);
                list.Insert(toIndex, item);

                // ListChanger passes false to non-Remove operations, so through it a move is
                // reported as a Remove followed by an Add.
                return isBatch
                        ? [new OperationResult(fromIndex, toIndex)]
                        : new [] { new OperationResult(OperationType.Remove, fromIndex, 1), new OperationResult(OperationType.Add, toIndex, 1) };
            }));
        return this;
    }

    /// <summary>
    /// Filters a range of items in the list, items that have been removed are indicated as <see cref="OperationType.Remove"/>, and normally updated/replaced indicated as <see cref="OperationType.Replace"/>, unless the property used to define the colour, font etc has change, in which case it is indicated as <see cref="OperationType.Refresh"/>. New items are indicated as <see cref="OperationType.Add"/>.
    /// </summary>
    /// <param name="range">The range of items you want to be filtered.</param>
    /// <param name="filter">The method that filters the range.</param>
    /// <param name="isMatch">How to know that item1 matches item2.</param>
    /// <param name="hasUpdated">How to know that item1 is different from item2, and thus approat needs replaciong.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderReplaces<T> Filter(ListRange<T> range, Func<IEnumerable<T>, IEnumerable<T>> filter, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null)
    {
        // The filter is registered as an Add, so it runs after all removals.
        _operations.Add(new (OperationType.Add,
            (list, isBatch) =>
            {
                (int index, int count) = range.FindStartCount(list);
                // A negative start or count changes nothing and reports nothing.
                if (index < 0 || count < 0)
                {
                    return [];
                }

                // The filter only sees the range slice, materialised before any edit.
                IList<T> filteredList = filter(list.Skip(index).Take(count)).ToList();
                
                // By default matching uses Equals, so a null existing item never matches.
                IReadOnlyList<OperationResult> results = ListChangerCore.Switch(list, index, count, filteredList, isBatch, isMatch ?? ((a, b) => a?.Equals(b) ?? false), hasUpdated ?? ((_, _) => false));
                list.RemoveRange(index, count);
                list.InsertRange(index, filteredList);
        
                return results;
            }));
        return this;
    }

    /// <summary>
    /// Switches the list of items in a range to the new items. In the process it will workout the minimal number of items that would need changing.
    /// </summary>
    /// <param name="range">Range to be changed by <see cref="items"/></param>
    /// <param name="items">List of items that you want the range to contain.</param>
    /// <param name="isMatch">How to know that item1 matches item2.</param>
    /// <param name="hasUpdated">How to know that item1 is different from item2, and thus approat needs replaciong.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    public IChangesBuilderReplaces<T> Switch(ListRange<T> range, IEnumerable<T> items, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null)
    {
        _operations.Add(new (OperationType.Add,
            (list, isBatch) =>
            {
                // Items are materialised when applying, not when queuing as Replace does; null
                // counts as empty.
                IList<T> listItems = items as IList<T> ?? items?.ToList() ?? [];
                (int index, int count) = range.FindStartCount(list);
                if (index < 0 || count < 0)
                {
                    return [];
                }
              
                // The default isMatch never matches, unlike Filter, which falls back to Equals.
                IReadOnlyList<OperationResult> results = ListChangerCore.Switch(list, index, count, listItems, isBatch, isMatch ?? ((_, _) => false), hasUpdated ?? ((_, _) => false));
                // A range covering the whole list is rebuilt with Clear and AddRange.
                if (index == 0 && count == list.Count)
                {
                    list.Clear();
                    list.AddRange(listItems);
                }
                else
                {
                    list.RemoveRange(index, count);
                    list.InsertRange(index, listItems);
                    
                }
                return results;
            }));
        return this;
    }

    /// <summary>
    /// Reports the range as refreshed without changing any item.
    /// </summary>
    public IChangesBuiderAdds<T> RefreshAll(ListRange<T> range)
    {
        _operations.Add(new (OperationType.Add,
            (list, isBatch) =>
            {
                (int index, int count) = range.FindStartCount(list);
                if (index < 0 || count < 0)
                {
                    return [];
                }

                // One result covers the whole range. Its TargetIndex stays 0 because this
                // constructor does not set it.
                return [new OperationResult(OperationType.Refresh, index, count)];
            }));
        return this;
    }

    // add the operation to be done
    private ListChanges<T> Run(OperationType op, ListPosition<T> position, Func<int, List<T>, int> action)
    {
        // The position is resolved against the list handed in at apply time. When it is not found,
        // the action is never called and no result is returned.
        _operations.Add(new(op, (list,_) =>
        {
            int index = position.FindIndex(list);
            if (index < 0)
            {
                return [];
            }

            int count = action(index, list);
            // A zero count, for example an empty insert or clearing an empty list, reports
            // nothing.
            if (count == 0)
            {
                return [];
            }
            
            return [ListChangerCore.ResultFor(op, index, count)];
        }));
        return this;
    }

    /// <summary>
    /// Repeats the action until the position no longer matches, recording one result per step.
    /// </summary>
    private ListChanges<T> RunAll(OperationType op, ListPosition<T> position, Func<int, List<T>, int> action)
    {
        _operations.Add(new(op, (list,_) =>
        {
            List<OperationResult> operations = new();
            while (true)
            {
                // Every step searches again from the current state of the list, so indices already
                // account for earlier steps.
                int index = position.FindIndex(list);
                if (index < 0)
                {
                    break;
                }
                int count = action(index, list);
                operations.Add(ListChangerCore.ResultFor(op, index, count));
            }
            
            return operations;
        }));
        return this;
    }

    // perform the actions listed abive on any class that inherits from IList<T>, and will provide indicators of changes via IList.CollectionChanged if it inherits from IListChanged
    public virtual Task ApplyAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
