namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// [Offers]
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public interface IChangesBuiderMixed<T> : IChangesBuilderReplaces<T>, IChangesBuilderRemoves<T>, IChangesBuiderAdds<T>
{
    /// <summary>
    /// Indicator that the item at <see cref="position"/> has been updated and should be refreshed. IE if some of the properties used to create the item have changed, however the item is still the same obejct.
    /// </summary>
    /// <param name="position">Location of the object that should be refreshed</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuilderReplaces<T> ItemReplaced(ListPosition<T> position);

    /// <summary>
    /// Indicator that the item at <see cref="position"/> has been updated and should be refreshed. IE if some of the properties used to create the item have changed, however the item is still the same obejct.
    /// </summary>
    /// <param name="position">Location of the object that should be refreshed</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuilderReplaces<T> ItemRefreshed(ListPosition<T> position);
    
    /// <summary>
    /// Replace the item at <see cref="position"/> with <see cref="item"/>
    /// </summary>
    /// <param name="position">Location of the object that should be replaced</param>
    /// <param name="item">The new item</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuilderReplaces<T> Replace(ListPosition<T> position, T item);
    
    /// <summary>
    /// Replace an item, but enables you to define a new location if that item no longer exists.
    /// </summary>
    /// <param name="replacePosition">Location of object to replace</param>
    /// <param name="addPosition">Location of object to add, should the original item to be replaced not exist</param>
    /// <param name="item">The new item</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> ReplaceOrAdd(ListPosition<T> replacePosition, ListPosition<T> addPosition, T item);
    
    /// <summary>
    /// Append a item at a specific <see cref="position"/> created by <see cref="itemProducer"/>
    /// </summary>
    /// <param name="position">Location to add the item</param>
    /// <param name="itemProducer">Method to create the item, int parameter is the index where it will be appended, int parameter 2 is the total number of items in the list before the append is done</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, T> itemProducer);

    /// <summary>
    /// Append a item at a specific <see cref="position"/>
    /// </summary>
    /// <param name="position">Location to add the item</param>
    /// <param name="item">Item to add</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> Add(ListPosition<T> position, T item);

    /// <summary>
    /// Append <see cref="IEnumerable{T}"/> <see cref="items"/> at <see cref="position"/> location.
    /// </summary>
    /// <param name="position">A <see cref="ListPosition{T}"/> object that when acted upon will give the insert index.</param>
    /// <param name="itemProducer">Method that creates the <see cref="IEnumerable{T}"/> <see cref="items"/> to append. (index, list.Count)</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, IEnumerable<T>> itemProducer);
    
    /// <summary>
    /// Append <see cref="IEnumerable{T}"/> <see cref="items"/> at <see cref="position"/> location.
    /// </summary>
    /// <param name="position">A <see cref="ListPosition{T}"/> object that when acted upon will give the insert index.</param>
    /// <param name="items"><see cref="IEnumerable{T}"/> items to append.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> Add(ListPosition<T> position, IEnumerable<T> items);
    
    /// <summary>
    /// Remove a item at a specific index found by <see cref="ListPosition{T}"/>
    /// </summary>
    /// <param name="position">Location of the object to delete</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuilderRemoves<T> Remove(ListPosition<T> position);
    
    /// <summary>
    /// Remove all items in range
    /// </summary>
    /// <param name="range">The ranger of items to be removed, this is calculated after all previously query has been actioned, including additionare removals.</param>
    /// <returns></returns>
    IChangesBuilderRemoves<T> RemoveAll(ListRange<T> range);

    /// <summary>
    /// Remove all items in the list
    /// Clear and RefreshAll return the adds-only builder, so only additions can follow them in a
    /// chain.
    /// </summary>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> Clear();

    /// <summary>
    /// Moves an item at location of the <see cref="from"/> to the location of <see cref="to"/> found using a <see cref="ListPosition{T}"/>
    /// </summary>
    /// <param name="from">Location of the object to be moved.</param>
    /// <param name="to">New location of the object.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuiderAdds<T> Move(ListPosition<T> from, ListPosition<T> to);

    /// <summary>
    /// Filters a range of items in the list, items that have been removed are indicated as <see cref="OperationType.Remove"/>, and normally updated/replaced indicated as <see cref="OperationType.Replace"/>, unless the property used to define the colour, font etc has change, in which case it is indicated as <see cref="OperationType.Refresh"/>. New items are indicated as <see cref="OperationType.Add"/>.
    /// Filter and Switch return the replaces builder, which narrows what can be chained next.
    /// </summary>
    /// <param name="range">The range of items you want to be filtered.</param>
    /// <param name="filter">The method that filters the range.</param>
    /// <param name="isMatch">How to know that item1 matches item2.</param>
    /// <param name="hasUpdated">How to know that item1 is different from item2, and thus approat needs replaciong.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuilderReplaces<T> Filter(ListRange<T> range, Func<IEnumerable<T>, IEnumerable<T>> filter, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null);

    /// <summary>
    /// Switches the list of items in a range to the new items. In the process it will workout the minimal number of items that would need changing.
    /// </summary>
    /// <param name="range">Range to be changed by <see cref="items"/></param>
    /// <param name="items">List of items that you want the range to contain.</param>
    /// <param name="isMatch">How to know that item1 matches item2.</param>
    /// <param name="hasUpdated">How to know that item1 is different from item2, and thus approat needs replaciong.</param>
    /// <returns>The <see cref="ListChangesBuilder{T}"/> object you called this from.</returns>
    IChangesBuilderReplaces<T> Switch(ListRange<T> range, IEnumerable<T> items, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null);

    
    /// <summary>
    /// The range is resolved when applying; items are only reported as refreshed, not changed.
    /// </summary>
    IChangesBuiderAdds<T> RefreshAll(ListRange<T> range);
}
