using System.Collections.ObjectModel;

namespace RenvaRex.Core.Lists.Collections.Extensions;

/// <summary>
/// The list edits and notices that <see cref="Collections.ListChangerCore"/> replays on a target
/// list. Only an <see cref="FAObservableCollection{T}"/> has notices to raise; on any other list the
/// Notify calls do nothing.
/// </summary>
public static partial class ListChangerCore
{
    /// <summary>
    /// Moves the item at <paramref name="oldIndex"/> to <paramref name="newIndex"/>; an
    /// <see cref="ObservableCollection{T}"/> raises its Move notice.
    /// </summary>
    public static void Move<T>(this IList<T> list, int oldIndex, int newIndex)
    {
        if (list is ObservableCollection<T> collection)
        {
            collection.Move(oldIndex, newIndex);
            return;
        }

        T item = list[oldIndex];
        list.RemoveAt(oldIndex);
        list.Insert(newIndex, item);
    }

    /// <summary>
    /// Appends the items in their order.
    /// </summary>
    public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
    {
        foreach (T item in items.ToList())
        {
            list.Add(item);
        }
    }

    /// <summary>
    /// Tells the listeners that the whole list changed.
    /// </summary>
    public static void NotifyReset<T>(this IList<T> list)
    {
        (list as FAObservableCollection<T>)?.NotifyReset();
    }

    /// <summary>
    /// Tells the listeners that the item at <paramref name="index"/> was replaced.
    /// </summary>
    public static void NotifyReplace<T>(this IList<T> list, int index)
    {
        (list as FAObservableCollection<T>)?.NotifyReplaced(index);
    }

    /// <summary>
    /// Tells the listeners that the item at <paramref name="index"/> has to be shown again.
    /// </summary>
    public static void NotifyRefresh<T>(this IList<T> list, int index)
    {
        (list as FAObservableCollection<T>)?.NotifyReplaced(index);
    }
}
