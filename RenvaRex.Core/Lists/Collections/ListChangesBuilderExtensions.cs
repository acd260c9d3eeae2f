/*
 * Extension shortcuts that turn common list edits into calls on the changes-builder interfaces,
 * supplying the ListPosition or ListRange each edit needs: Top, Bottom, Append, the full range, or
 * a type test. Removes and inserts each wrap a single position. Reordering overloads pass a LINQ
 * transform over the range together with an Equals-based matcher. The reference-type Switch and
 * Filter overloads plug in IsMatch, and Switch also plugs in HasUpdated, so identity and change
 * detection follow the rules defined at the end. Each method returns whatever the underlying
 * builder call returns.
 */
using RenvaRex.Core.Lists.Items;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Lists.Collections
{
    public static class ListChangesBuilderExtensions
    {
        public static IChangesBuilderRemoves<T> Remove<T>(this IChangesBuilderRemoves<T> changer, T item)
        => changer.Remove(ListPosition<T>.ItemPos(item));

        public static IChangesBuilderRemoves<T> RemoveFirst<T>(this IChangesBuilderRemoves<T> changer)
            => changer.Remove(ListPosition<T>.Top());

        public static IChangesBuilderRemoves<T> RemoveLast<T>(this IChangesBuilderRemoves<T> changer)
            => changer.Remove(ListPosition<T>.Bottom());

        /// <summary>
        /// Targets the top position qualified by IfIsAlone, rather than the bottom that RemoveLast
        /// uses.
        /// </summary>
        public static IChangesBuilderRemoves<T> RemoveRemainingLastItem<T>(this IChangesBuilderRemoves<T> changer)
            => changer.Remove(ListPosition<T>.Top().IfIsAlone());

        /// <summary>
        /// Uses a pattern test, so null entries never satisfy `c is TType` and are never removed by
        /// this call.
        /// </summary>
        public static IChangesBuilderRemoves<T> RemoveAll<T, TType>(this IChangesBuilderRemoves<T> changer)
            => changer.RemoveAll(ListPosition<T>.Where(c => c is TType));

        public static IChangesBuiderAdds<T> InsertTop<T>(this IChangesBuiderAdds<T> changer, T item)
            => changer.Add(ListPosition<T>.Top(), item);

        public static IChangesBuiderAdds<T> InsertTop<T>(this IChangesBuiderAdds<T> changer, IEnumerable<T> items)
            => changer.Add(ListPosition<T>.Top(), items);

        public static IChangesBuiderAdds<T> Add<T>(this IChangesBuiderAdds<T> changer, T item)
            => changer.Add(ListPosition<T>.Append(), item);

        public static IChangesBuiderAdds<T> Add<T>(this IChangesBuiderAdds<T> changer, IEnumerable<T> items)
            => changer.Add(ListPosition<T>.Append(), items);

        /// <summary>
        /// The matcher calls Equals on the first item, so a null first item matches nothing, not
        /// even another null.
        /// </summary>
        public static IChangesBuiderAdds<T> Reverse<T>(this IChangesBuiderMixed<T> changer)
            => changer.Filter(ListRange<T>.Full(), list => list.Reverse(), (a, b) => a?.Equals(b) ?? false);

        public static IChangesBuiderAdds<T> Reverse<T>(this IChangesBuiderMixed<T> changer, ListRange<T> range)
            => changer.Filter(range, list => list.Reverse(), (a, b) => a?.Equals(b) ?? false);

        public static IChangesBuiderAdds<T> OrderBy<T, TKey>(this IChangesBuiderMixed<T> changer, Func<T, TKey> keySelector)
            => changer.Filter(ListRange<T>.Full(), list => list.OrderBy(keySelector), (a, b) => a?.Equals(b) ?? false);

        public static IChangesBuiderAdds<T> OrderByDescending<T, TKey>(this IChangesBuiderMixed<T> changer, Func<T, TKey> keySelector)
            => changer.Filter(ListRange<T>.Full(), list => list.OrderByDescending(keySelector), (a, b) => a?.Equals(b) ?? false);

        public static IChangesBuiderAdds<T> OrderBy<T, TKey>(this IChangesBuiderMixed<T> changer, ListRange<T> range, Func<T, TKey> keySelector)
            => changer.Filter(range, list => list.OrderBy(keySelector), (a, b) => a?.Equals(b) ?? false);

        public static IChangesBuiderAdds<T> OrderByDescending<T, TKey>(this IChangesBuiderMixed<T> changer, ListRange<T> range, Func<T, TKey> keySelector)
            => changer.Filter(range, list => list.OrderByDescending(keySelector), (a, b) => a?.Equals(b) ?? false);

        /// <summary>
        /// With no hasUpdated given, null is forwarded and the builder decides how updates are
        /// detected.
        /// </summary>
        public static IChangesBuiderAdds<T> Filter<T, TKey>(this IChangesBuiderMixed<T> changer, Func<IEnumerable<T>, IEnumerable<T>> filter, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null)
            => changer.Filter(ListRange<T>.Full(), filter, isMatch, hasUpdated);

        /// <summary>
        /// The builder receives IsMatch for pairing items, and no update check is passed.
        /// </summary>
        public static IChangesBuiderAdds<T> Filter<T, TKey>(this IChangesBuiderMixed<T> changer, ListRange<T> range, Func<IEnumerable<T>, IEnumerable<T>> filter) where T : class
            => changer.Filter(range, filter, IsMatch);

        public static IChangesBuiderAdds<T> Filter<T, TKey>(this IChangesBuiderMixed<T> changer, Func<IEnumerable<T>, IEnumerable<T>> filter) where T : class
            => changer.Filter(ListRange<T>.Full(), filter, IsMatch);
        public static IChangesBuiderAdds<T> RefreshAll<T>(this IChangesBuiderMixed<T> changer)
            => changer.RefreshAll(ListRange<T>.Full());

        /// <summary>
        /// The single item is wrapped in a one-element collection so it shares the collection
        /// overload's path.
        /// </summary>
        public static IChangesBuilderReplaces<T> Switch<T>(this IChangesBuiderMixed<T> changer, ListRange<T> range, T item)
            where T : class
            => changer.Switch(range, [item], IsMatch, HasUpdated);

        public static IChangesBuilderReplaces<T> Switch<T>(this IChangesBuiderMixed<T> changer, ListRange<T> range, IEnumerable<T> items)
            where T : class
            => changer.Switch(range, items, IsMatch, HasUpdated)!;

        public static IChangesBuiderAdds<T> Switch<T>(this IChangesBuiderMixed<T> changer, T item)
            where T : class
            => changer.Switch(ListRange<T>.Full(), [item], IsMatch, HasUpdated);

        public static IChangesBuiderAdds<T> Switch<T>(this IChangesBuiderMixed<T> changer, IEnumerable<T> items)
            where T : class
            => changer.Switch(ListRange<T>.Full(), items, IsMatch, HasUpdated);

        /// <summary>
        /// Caller-supplied matcher and optional update check, for element types that IsMatch cannot
        /// handle, such as types without a class constraint.
        /// </summary>
        public static IChangesBuiderAdds<T> Switch<T>(this IChangesBuiderMixed<T> changer, IEnumerable<T> items, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null)
            => changer.Switch(ListRange<T>.Full(), items, isMatch, hasUpdated);

        /// <summary>
        /// Items that both implement IId pair up by Id alone, even if other fields differ.
        /// Otherwise it falls back to reference identity, then to Equals. For example, two nulls
        /// give true via the reference check, and a null paired with an item gives false.
        /// </summary>
        public static bool IsMatch<T>(T a, T b) where T : class
            => a is IId a1 && b is IId b1
                ? a1.Id == b1.Id
                : (object)a == b ||
                        (a?.Equals(b) ?? false);

        /// <summary>
        /// Reports a change only when both items implement IListItemEqual and either their hash
        /// codes differ or Equals returns false. Items that do not implement it are never reported
        /// as updated.
        /// </summary>
        public static bool HasUpdated<T>(T a, T b) where T : class
            => a is IListItemEqual a1 &&
            b is IListItemEqual a2 &&
            (a1.GetHashCode() != a2.GetHashCode() ||
            !a1.Equals(a2));
    }
}
