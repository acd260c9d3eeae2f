namespace RenvaRex.Core.Utilities.Extensions;

public static class ListExtensions
{
    /// <summary>
    /// Adds the items one by one, for collections that have no AddRange of their own.
    /// </summary>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
            collection.Add(item);
    }

    /// <summary>
    /// Index of the first item that matches, or -1 when none does.
    /// </summary>
    public static int IndexOfFirstOrDefault<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        var index = 0;
        foreach (var item in items)
        {
            if (predicate(item))
                return index;
            index++;
        }

        return -1;
    }
}
