// Stand-in for MvvmCross (not served by NuGet here): helpers on untyped item sources.
using System.Collections;

namespace MvvmCross.Binding.Extensions;

public static class MvxEnumerableExtensions
{
    public static int Count(this IEnumerable enumerable)
    {
        if (enumerable is ICollection collection)
        {
            return collection.Count;
        }

        var count = 0;
        var enumerator = enumerable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            count++;
        }

        return count;
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException when the position is past the end.
    /// </summary>
    public static object ElementAt(this IEnumerable items, int position)
    {
        if (items is IList list)
        {
            return list[position];
        }

        var index = 0;
        foreach (var item in items)
        {
            if (index++ == position)
            {
                return item;
            }
        }

        throw new ArgumentOutOfRangeException(nameof(position));
    }
}
