/*
 * Resolves a range of list indexes by resolving a start ListPosition and an end ListPosition over
 * the same window of a List, giving an inclusive (start, end) pair. The static factories build a
 * StartEndRange from positions or predicates, Pos confines a ListPosition to this range, and
 * FindStartCount turns the pair into the start and count form that List methods take. Either index
 * is -1 when its position finds nothing, and InRangePosition treats that as no match.
 */
using System;
using System.Collections.Generic;

namespace RenvaRex.Core.Lists.Collections
{
    public abstract class ListRange<T>
    {
        /// <summary>
        /// Subclasses return both ends as inclusive indexes within the window of count items
        /// beginning at startIndex, with -1 for an end that is not found.
        /// </summary>
        protected abstract (int startIndex, int endIndex) FindIndex(int startIndex, int count, List<T> list);

        public static ListRange<T> Full()
        {
            // Top and Bottom resolve to the first and last index of the window, so a five-item
            // list gives (0, 4).
            return new StartEndRange(ListPosition<T>.Top(), ListPosition<T>.Bottom());
        }

        public static ListRange<T> FromPosToEnd(ListPosition<T> start)
        {
            return new StartEndRange(start, ListPosition<T>.Bottom());
        }

        public static ListRange<T> FromPosToEnd(Predicate<T> start)
        {
            return new StartEndRange(ListPosition<T>.Where(start), ListPosition<T>.Bottom());
        }

        public static ListRange<T> FromStartToPos(ListPosition<T> end)
        {
            return new StartEndRange(ListPosition<T>.Top(), end);
        }

        public static ListRange<T> FromStartToPos(Predicate<T> end)
        {
            return new StartEndRange(ListPosition<T>.Top(), ListPosition<T>.Where(end));
        }

        public static ListRange<T> Positions(ListPosition<T> start, ListPosition<T> end)
        {
            return new StartEndRange(start, end);
        }

        public static ListRange<T> Where(Predicate<T> start, Predicate<T> end)
        {
            return new StartEndRange(ListPosition<T>.Where(start), ListPosition<T>.Where(end));
        }

        public static ListRange<T> WhereOrFull(Predicate<T> start, Predicate<T> end)
        {
            // Each end falls back on its own: in a six-item list where only the start predicate
            // matches, at index 2, the result is (2, 5).
            return new StartEndRange(ListPosition<T>.Where(start).WithFallback(ListPosition<T>.Top()), ListPosition<T>.Where(end).WithFallback(ListPosition<T>.Bottom()));
        }

        public ListPosition<T> Pos(ListPosition<T> position)
        {
            // The returned position searches only between this range's ends, and finds nothing if
            // either end resolves to -1.
            return position.InRange(this);
        }

        /// <summary>
        /// a backward subscrition.
        /// we take the place of the start and count as if it was a range.
        /// </summary>
        /// <param name="startIndex">the start index</param>
        /// <param name="count">the number of items to consider</param>
        /// <param name="list">the list to search on</param>
        /// <returns></returns>
        public (int startIndex, int endIndex) FindIndexInRange(int startIndex, int count, List<T> list)
        {
            return this.FindIndex(startIndex, count, list);
        }

        /// <summary>
        /// deducts the best interval to consider from the results
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public (int startIndex, int count) FindStartCount(List<T> list)
        {
            var endIndex = this.FindIndexInRange(0, list.Count, list);
            int startIndex = endIndex.startIndex;
            // The end index is inclusive, hence the + 1: a range resolved to (2, 4) gives start 2
            // and count 3.
            int count = endIndex.endIndex + 1 - startIndex;
            return (startIndex, count);
        }

        private class StartEndRange : ListRange<T>
        {
            public ListPosition<T> Start { get; }
            public ListPosition<T> End { get; }
            public StartEndRange(ListPosition<T> start, ListPosition<T> end)
            {
                this.Start = start;
                this.End = end;
            }
            protected override (int startIndex, int endIndex) FindIndex(int startIndex, int count, List<T> list)
            {
                // Both ends are resolved independently over the same window, and nothing here
                // requires the end to come after the start.
                int start = this.Start.FindIndexInRange(startIndex, count, list);
                int end = this.End.FindIndexInRange(startIndex, count, list);
                return (start, end);
            }
        }
    }
}
