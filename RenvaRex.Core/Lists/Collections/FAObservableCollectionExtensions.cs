using RenvaRex.Core.Lists.Collections.Extensions;

namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// Extension methods for a <see cref="FAObservableCollection{T}"/>. Theses make performing actions on the list easier to write.
/// </summary>
public static class FAObservableCollectionExtensions
{
    // ListPosition references methods, 

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the top of the list.
    /// </summary>
    /// <param name="a"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static ListPosition<T> TopPosition<T>(this FAObservableCollection<T> a) => ListPosition<T>.Top();
    
    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the bottom of the list.
    /// </summary>
    /// <param name="a"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static ListPosition<T> BottomPosition<T>(this FAObservableCollection<T> a) => ListPosition<T>.Bottom();

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the end of list.
    /// </summary>
    /// <param name="a"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static ListPosition<T> AppendPosition<T>(this FAObservableCollection<T> a) => ListPosition<T>.Append();
        
    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the first item, of <see cref="TType"/>, in a <see cref="FAObservableCollection{T}"/> for which the specified condition is true.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <param name="where">The condition to be met</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <typeparam name="TType">The type to return</typeparam>
    /// <returns></returns>
    public static ListPosition<T> WherePosition<T, TType>(this FAObservableCollection<T> a, Predicate<TType> where)
        => ListPosition<T>.First(t => (t is TType ts) && where(ts));

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the first item for which the specified condition is true.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <param name="where">The condition to be met</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <returns></returns>
    public static ListPosition<T> WherePosition<T>(this FAObservableCollection<T> a, Predicate<T> where)
        => ListPosition<T>.First(where);

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the first item, of <see cref="TType"/>, in a <see cref="FAObservableCollection{T}"/> for which the specified condition is true.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <param name="where">The condition to be met</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <returns></returns>
    public static ListPosition<T> FirstPositionWhere<T>(this FAObservableCollection<T> a, Predicate<T> where)
        => ListPosition<T>.First(where);

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the last item, of <see cref="TType"/>, in a <see cref="FAObservableCollection{T}"/> for which the specified condition is true.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <param name="where">The condition to be met</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <returns></returns>
    public static ListPosition<T> LastPositionWhere<T>(this FAObservableCollection<T> a, Predicate<T> where)
        => ListPosition<T>.Last(where);
        
    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the first item, of <see cref="TType"/>, in a <see cref="FAObservableCollection{T}"/>.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <typeparam name="TType">The type of item to find</typeparam>
    /// <returns></returns>
    public static ListPosition<T> ItemPositionOfType<T, TType>(this FAObservableCollection<T> a)
        => ListPosition<T>.First(c => c is TType);

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the first item, of <see cref="TType"/>, in a <see cref="FAObservableCollection{T}"/>.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <typeparam name="TType">The type of item to find</typeparam>
    /// <returns></returns>
    public static ListPosition<T> FirstPositionOf<T, TType>(this FAObservableCollection<T> a)
        => ListPosition<T>.First(c => c is TType);

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the last item, of <see cref="TType"/>, in a <see cref="FAObservableCollection{T}"/>.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <typeparam name="TType">The type of item to find</typeparam>
    /// <returns></returns>
    public static ListPosition<T> LastPositionOf<T, TType>(this FAObservableCollection<T> a)
        => ListPosition<T>.Last(c => c is TType);
        
    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references the provided item.
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <param name="item">Item to find</param>
    /// <typeparam name="T">Type of the list</typeparam>
    /// <returns></returns>
    public static ListPosition<T> ItemPosition<T>(this FAObservableCollection<T> a, T item)
        => ListPosition<T>.ItemPos(item);

    /// <summary>
    /// Creates a <see cref="ListPosition{T}"/> that references a position <see cref="count"/> away from end of the very start of the list, creating a blank space that can be immediately filled by using .Add or .Replace. 
    /// </summary>
    /// <param name="a">List where to search</param>
    /// <param name="count">The number of slots to skip</param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static ListPosition<T> SkipPositions<T>(this FAObservableCollection<T> a, int count)
        => ListPosition<T>.Skip(count);

    /// <summary>
    /// Creates a <see cref="SectionPosition{T}"/> that references the section that contains <see cref="item"/>
    /// </summary>
    /// <param name="a"></param>
    /// <param name="item">Used to position the section</param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static SectionPosition<T> SectionForItem<T>(this FAObservableCollection<T> a, T item) => SectionPosition<T>.Containing(ListPosition<T>.ItemPos(item));

    /// <summary>
    /// Clears the <see cref="collection"/>
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task ClearAsync<T>(this FAObservableCollection<T> collection, CancellationToken cancellationToken) => await collection.BatchUpdate().Clear().ApplyAsync(cancellationToken);

    /// <summary>
    /// Notifies a change that <see cref="item"/>  needs to be replaced
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="item">Item to replace</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task NotifyItemReplacedAsync<T>(this FAObservableCollection<T> collection, T item, CancellationToken cancellationToken) => await collection.BatchUpdate().ItemReplaced(ListPosition<T>.ItemPos(item)).ApplyAsync(cancellationToken);

    /// <summary>
    /// Notifies the a change needs to refersh <see cref="item"/>
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="item">Item to refresh</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task NotifyItemRefreshedAsync<T>(this FAObservableCollection<T> collection, T item, CancellationToken cancellationToken) => await collection.BatchUpdate().ItemRefreshed(ListPosition<T>.ItemPos(item)).ApplyAsync(cancellationToken);

    /// <summary>
    /// Removes a single item from the list
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="item">Item to Remove</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task RemoveAsync<T>(this FAObservableCollection<T> collection, T item, CancellationToken cancellationToken) => await collection.BatchUpdate().Remove(ListPosition<T>.ItemPos(item)).ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts a <see cref="IEnumerable{T}"/> list at <see cref="index"/>
    /// This method should be avoided as the index will not be the same when you do the insert, it that one item above or below the index has changed.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="index">Where at in the list you want to insert the <see cref="items"/></param>
    /// <param name="items">Items to insert</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    [Obsolete("Try to avoid this method. We cant be sure the index will be valid when the change happens.")]
    public static async Task InsertAsync<T>(this FAObservableCollection<T> collection, int index, IEnumerable<T> items, CancellationToken cancellationToken) => await collection.BatchUpdate().Add(ListPosition<T>.Hardcoded(index).WithAppendFallback(), items)
        .ApplyAsync(cancellationToken);

    /// <summary>
    /// Appends a <see cref="IEnumerable{T}"/> list at the end of the list
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items">Items to Add at the end of the list</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task AddRangeAsync<T>(this FAObservableCollection<T> collection, IEnumerable<T> items, CancellationToken cancellationToken) => await collection.BatchUpdate().Add(items)
            .ApplyAsync(cancellationToken);
    
    /// <summary>
    /// Replace the first item that matches the <see cref="where"/> condition with <see cref="newItem"/>. 
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="where">Conition to find the first item, and replacing it.</param>
    /// <param name="newItem">Item that will be used to replace</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task ReplaceFirstAsync<T>(this FAObservableCollection<T> collection, Predicate<T> where, T newItem, CancellationToken cancellationToken) => await collection.BatchUpdate().Replace(ListPosition<T>.First(where), newItem)
            .ApplyAsync(cancellationToken);

    /// <summary>
    /// Removes the first item that matches the <see cref="removeWhere"/> condition.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="removeWhere">Conition to find the first item.</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task RemoveFirstAsync<T>(this FAObservableCollection<T> collection, Predicate<T> removeWhere, CancellationToken cancellationToken) => await collection.BatchUpdate().Remove(ListPosition<T>.First(removeWhere))
            .ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts  a list after the last item that matches <see cref="afterWhere"/>. If none is found a blank space is still created at the same location.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="afterWhere">Used to find an item.</param>
    /// <param name="itemsToInsert">Items to Insert</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task InsertAfterLastAsync<T>(this FAObservableCollection<T> collection, Predicate<T> afterWhere, IEnumerable<T> itemsToInsert, CancellationToken cancellationToken) => await collection.BatchUpdate()
            .Add(ListPosition<T>.Last(afterWhere).Next(), itemsToInsert)
            .ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts  a list after the specified <see cref="itemToIndex"/>. If none is found a blank space is still created at the same location.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="itemToIndex">Item to find.</param>
    /// <param name="itemsToInsert">Items to Insert</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task InsertAfterAsync<T>(this FAObservableCollection<T> collection, T itemToIndex, IEnumerable<T> itemsToInsert, CancellationToken cancellationToken) => await collection.BatchUpdate()
        .Add(ListPosition<T>.ItemPos(itemToIndex).Next().WithAppendFallback(), itemsToInsert)
        .ApplyAsync(cancellationToken);

    /// <summary>
    /// Add a list, removing any items in the list that meets the <see cref="removeWhere"/>. If a item was removed a blank space is still created at the same location.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items">Items to Add</param>
    /// <param name="cancellationToken"></param>
    /// <param name="removeWhere">Used to find an existing item to be removed</param>
    /// <typeparam name="T"></typeparam>
    public static async Task AddRangeAsync<T>(this FAObservableCollection<T> collection, IEnumerable<T> items, CancellationToken cancellationToken, Predicate<T> removeWhere) => await collection.BatchUpdate()
            .RemoveAll(ListPosition<T>.First(removeWhere))
            .Add(items?.Distinct())
            .ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts a list at the very beggining of the list, removing any items in the list that meets the <see cref="removeWhere"/>. If a item was removed a blank space is still created at the same location.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items">Items to Add</param>
    /// <param name="cancellationToken"></param>
    /// <param name="removeWhere">Used to find an existing item to be removed</param>
    /// <typeparam name="T"></typeparam>
    public static async Task InsertTopAsync<T>(this FAObservableCollection<T> collection, IList<T> items, CancellationToken cancellationToken, Predicate<T> removeWhere) =>
        await collection.BatchUpdate()
            .RemoveAll(ListPosition<T>.First(removeWhere))
            .InsertTop(items)
            .ApplyAsync(cancellationToken);
    
    /// <summary>
    /// Inserts a list at the very beggining of the list. If a item in <see cref="items"/> was in the list that will be removed first. If a item was removed a blank space is created where the item was previously.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items">Items to Add</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task InsertTopDistinctAsync<T>(this FAObservableCollection<T> collection, IList<T> items, CancellationToken cancellationToken) =>
        await collection.BatchUpdate()
            .RemoveAll(ListPosition<T>.Where(c => items?.Contains(c) == true))
            .InsertTop(items?.Distinct())
            .ApplyAsync(cancellationToken);
    
    /// <summary>
    /// Removes all items in the list that meet the condition. A blank space is created where the items will be deleted.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="removeWhere">Used to find all matched items</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task RemoveItemsAsync<T>(this FAObservableCollection<T> collection, Predicate<T> removeWhere, CancellationToken cancellationToken) => await collection.BatchUpdate().RemoveAll(ListPosition<T>.Where(removeWhere)).ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts a item at the beginning of the list.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task InsertTopAsync<T>(this FAObservableCollection<T> collection, T item, CancellationToken cancellationToken) => await collection.BatchUpdate().InsertTop(item).ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts a item at <see cref="index"/>.
    /// This method should be avoided as the index will not be the same when you do the insert, it that one item above or below the index has changed.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="index">Where at in the list to insert the item </param>
    /// <param name="item">Item to insert</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    [Obsolete("Try to do it some other way, using the index is not safe as you don't know if the Index will be the same when the change actually happens.")]
    public static async Task InsertAsync<T>(this FAObservableCollection<T> collection, int index, T item, CancellationToken cancellationToken) => await collection.BatchUpdate().Add(ListPosition<T>.Hardcoded(index).WithAppendFallback(), item).ApplyAsync(cancellationToken);

    /// <summary>
    /// Appends a item at the end of the list.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task AddAsync<T>(this FAObservableCollection<T> collection, T item, CancellationToken cancellationToken) => await collection.BatchUpdate().Add(item).ApplyAsync(cancellationToken);

    /// <summary>
    /// Inserts a list at the beginning of the list.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items"></param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T"></typeparam>
    public static async Task InsertTopAsync<T>(this FAObservableCollection<T> collection, IEnumerable<T> items, CancellationToken cancellationToken) => await collection.BatchUpdate().InsertTop(items).ApplyAsync(cancellationToken);

    /// <summary>
    /// This method performs the task of creating a <see cref="IList{T}"/> that is easily switch-able using <see cref="FAObservableCollection{T}.BatchUpdate()"/>. It will workout how to switch the items the best way accourding to your specifications and the comparission methods provided.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="itemsProducer">This creates a list the containes the items as you wish them to be.</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T">Type of the item.</typeparam>
    public static async Task SwitchToAsync<T>(this FAObservableCollection<T> collection, Func<IEnumerable<T>> itemsProducer, CancellationToken cancellationToken) where T : class => await collection.SwitchToAsync(itemsProducer.Invoke(), cancellationToken);

    /// <summary>
    /// This method performs the task of switching <see cref="FAObservableCollection{T}"/> items to another <see cref="IList{T}"/>. It will workout how to switch the items the best way accourding to your specifications and the comparission methods provided.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items">This creates a list the containes the items as you wish them to be.</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T">Type of the item.</typeparam>
    public static async Task SwitchToAsync<T>(this FAObservableCollection<T> collection, IEnumerable<T> items, CancellationToken cancellationToken)
        where T : class
    {
        // Only inputs that already expose a count are checked, so this test never enumerates the
        // source. An empty lazy sequence skips this branch and goes through Switch instead.
        if (items is IReadOnlyList<T> l && l.Count == 0)
        {
            // Clear queues one Remove at the top covering the whole list. An already empty list
            // gives a zero count, and that result is dropped.
            await collection.ClearAsync(cancellationToken);
            return;
        }

        // IsMatch pairs existing entries with entries in items, and HasUpdated decides whether a
        // paired entry is reported as replaced rather than left as it is.
        await collection.BatchUpdate()
            .Switch(items, ListChangesBuilderExtensions.IsMatch, ListChangesBuilderExtensions.HasUpdated)
            .ApplyAsync(cancellationToken);
    }
    
    /// <summary>
    /// Removes each of the <see cref="items"/> from the list.
    /// </summary>
    /// <param name="collection">The collection on which you want to perform the actions.</param>
    /// <param name="items">Items to Remove</param>
    /// <param name="cancellationToken"></param>
    /// <typeparam name="T">Type of the item.</typeparam>
    public static async Task RemoveItemsAsync<T>(this FAObservableCollection<T> collection, IList<T> items, CancellationToken cancellationToken)
    {
        // The builder is reassigned on each step because Remove returns the interface. In
        // ListChanges it returns the same instance, so every removal is queued on one object.
        IChangesBuilderRemoves<T> list = collection.BatchUpdate();
        foreach (T item in items)
        {
            // Each removal is located by ItemPos when the changes are applied, not now. An item
            // that is not found then yields no result.
            list = list.Remove(ListPosition<T>.ItemPos(item));
        }

        // The list is not edited until this point; all queued removals are applied together.
        await list.ApplyAsync(cancellationToken);
    }
}
