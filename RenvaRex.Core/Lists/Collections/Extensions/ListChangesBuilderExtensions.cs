/*
 * Null-tolerant shortcuts on the adds builder: each queues an Add at the end or the top only when
 * its input is not null, and otherwise returns the builder unchanged so a chain can go on.
 */
namespace RenvaRex.Core.Lists.Collections.Extensions;

internal static partial class ListChangesBuilderExtensions
{
    public static IChangesBuiderAdds<T> Add<T>(this IChangesBuiderAdds<T> changes, IEnumerable<T>? items)
    {
        if (items != null)
        {
            changes = changes.Add(ListPosition<T>.Append(), items);
        }

        return changes;
    }

    public static IChangesBuiderAdds<T> InsertTop<T>(this IChangesBuiderAdds<T> changes, IEnumerable<T>? items)
    {
        if (items != null)
        {
            changes = changes.Add(ListPosition<T>.Top(), items);
        }

        return changes;
    }

    public static IChangesBuiderAdds<T> InsertTop<T>(this IChangesBuiderAdds<T> changes, T? item)
    {
        // For a non-nullable value type this test is always true, so a default value is still
        // queued.
        if (item != null)
        {
            changes = changes.Add(ListPosition<T>.Top(), item);
        }

        return changes;
    }
}
