/*
 * Counterparts of the reference-type Filter and Switch shortcuts, constrained to value types.
 * Because IsMatch and HasUpdated require classes, these overloads match elements by plain Equals,
 * so two values pair up only when equal as a whole. They pass no update-detection delegate.
 * Overloads without a range default to the full list.
 */
using RenvaRex.Core.Lists.Items;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.Lists.Collections
{
    public static class ListChangesBuilderExtensions2
    {
        public static IChangesBuilderReplaces<T> Filter<T, TKey>(this IChangesBuiderMixed<T> changer, ListRange<T> range, Func<IEnumerable<T>, IEnumerable<T>> filter) where T : struct
            => changer.Filter(range, filter, (a, b) => a.Equals(b));

        public static IChangesBuiderAdds<T> Filter<T, TKey>(this IChangesBuiderMixed<T> changer, Func<IEnumerable<T>, IEnumerable<T>> filter) where T : struct
            => changer.Filter(ListRange<T>.Full(), filter, (a, b) => a.Equals(b));

        /// <summary>
        /// A matched value is equal in full, so no separate update comparison is supplied here.
        /// </summary>
        public static IChangesBuilderReplaces<T> Switch<T>(this IChangesBuiderMixed<T> changer, ListRange<T> range, T item) where T : struct
            => changer.Switch(range, [item], (a, b) => a.Equals(b));

        public static IChangesBuilderReplaces<T> Switch<T>(this IChangesBuiderMixed<T> changer, ListRange<T> range, IEnumerable<T> items) where T : struct
            => changer.Switch(range, items, (a, b) => a.Equals(b));

        /// <summary>
        /// Covers the whole list. For example, switching in 3 pairs with any existing 3, and other
        /// values go to the builder as unmatched.
        /// </summary>
        public static IChangesBuiderAdds<T> Switch<T>(this IChangesBuiderMixed<T> changer, T item) where T : struct
            => changer.Switch(ListRange<T>.Full(), [item], (a, b) => a.Equals(b));

        public static IChangesBuiderAdds<T> Switch<T>(this IChangesBuiderMixed<T> changer, IEnumerable<T> items) where T : struct
            => changer.Switch(ListRange<T>.Full(), items, (a, b) => a.Equals(b));
    }
}
