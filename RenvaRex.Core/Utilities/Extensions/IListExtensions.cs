namespace RenvaRex.Core.Utilities.Extensions;

public static class IListExtensions
{
    /// <summary>
    /// Removes the one item that matches; throws, as Single does, when none or several match.
    /// </summary>
    public static void RemoveSingle<T>(this IList<T> list, Func<T, bool> predicate)
    {
        list.Remove(list.Single(predicate));
    }

    /// <summary>
    /// Removes the item that matches, if there is one; returns whether an item was removed.
    /// </summary>
    public static bool RemoveSingleOrDefault<T>(this IList<T> list, Func<T, bool> predicate)
    {
        var index = list.IndexOfFirstOrDefault(predicate);
        if (index < 0)
            return false;

        list.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// Removes the last item, if the list has any.
    /// </summary>
    public static void RemoveLast<T>(this IList<T> list)
    {
        if (list.Count > 0)
            list.RemoveAt(list.Count - 1);
    }

    /// <summary>
    /// Index of the first item that matches, or -1 when none does.
    /// </summary>
    public static int IndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate) => items.IndexOfFirstOrDefault(predicate);

    /// <summary>
    /// True for a null or empty collection.
    /// </summary>
    public static bool EmptyOrNull<T>(this IEnumerable<T> items) => items == null || !items.Any();

    /// <summary>
    /// Removes every item that matches; returns how many were removed.
    /// </summary>
    public static int RemoveAll<T>(this IList<T> list, Predicate<T> match)
    {
        var removed = 0;
        for (var i = list.Count - 1; i >= 0; i--)
        {
            if (match(list[i]))
            {
                list.RemoveAt(i);
                removed++;
            }
        }

        return removed;
    }
}
