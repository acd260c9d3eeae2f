using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.Lists.Collections
{
    /// <summary>
    /// A lazy search description. FindIndex returns an absolute index into the list, or -1,
    /// searched within [startIndex, startIndex + count).
    /// </summary>
    public abstract class ListPosition<T>
    {
        /// <summary>
        /// a backward subscription basically it is a search request
        /// </summary>
        /// <param name="startIndex">start index of the search</param>
        /// <param name="count">count of items to search</param>
        /// <param name="list">the list to search on</param>
        /// <returns></returns>
        protected abstract int FindIndex(int startIndex, int count, List<T> list);

        public static ListPosition<T> Top()
        {
            // Top, Bottom and Append are stateless, so one shared instance per T is reused.
            return TopPosition.Instance;
        }

        public static ListPosition<T> Bottom()
        {
            return BottomPosition.Instance;
        }

        public static ListPosition<T> Append()
        {
            return AppendPosition.Instance;
        }

        public static ListPosition<T> Where(Predicate<T> where)
        {
            return new FirstPosition(where);
        }

        public static ListPosition<T> First(Predicate<T> where)
        {
            return new FirstPosition(where);
        }

        public static ListPosition<T> Last(Predicate<T> where)
        {
            return new LastPosition(where);
        }

        public static ListPosition<T> ItemPos(T anchor)
        {
            return new ItemPosition(anchor);
        }

        public static ListPosition<T> Skip(int count)
        {
            // Falls back to Bottom only when the offset passes the append slot. With 5 items,
            // Skip(2) gives 2, Skip(5) gives 5, and Skip(6) gives Bottom, which is 4.
            return new OffsetPosition(Top(), count).WithFallback(Bottom());
        }

        /// <summary>
        /// Implementation for a last resource, in case there is no api in the backend that does what we intend.
        /// Use at your risk.
        /// </summary>
        /// <param name="pos">the hardcoded position index</param>
        /// <returns></returns>
        [Obsolete("Please avoid me. Try implementing the intent with another aproach")]
        public static ListPosition<T> Hardcoded(int pos)
        {
            return new HardcodedPosition(pos);
        }

        /// <summary>
        /// Positions the elemnt right above this position
        /// </summary>
        /// <returns>the offseted position</returns>
        public ListPosition<T> Previous()
        {
            return new OffsetPosition(this, -1);
        }

        /// <summary>
        /// Positions the element right below this position
        /// </summary>
        /// <returns>an offseted position</returns>
        public ListPosition<T> Next()
        {
            return new OffsetPosition(this, +1);
        }

        /// <summary>
        /// Adds a fallback in case the main remains unreachable
        /// </summary>
        /// <param name="fallbackPos">the fallback</param>
        /// <returns>the position with fallback</returns>
        public ListPosition<T> WithFallback(ListPosition<T> fallbackPos)
        {
            return new FallbackPosition(this, fallbackPos);
        }

        /// <summary>
        /// the bottom fallback
        /// </summary>
        /// <returns>a position with bottom fallback</returns>
        public ListPosition<T> WithAppendFallback()
        {
            return new FallbackPosition(this, AppendPosition.Instance);
        }

        /// <summary>
        /// The position relative to a range
        /// </summary>
        /// <param name="range">the range</param>
        /// <returns>the positio reladtive to a range</returns>
        public ListPosition<T> InRange(ListRange<T> range)
        {
            return new InRangePosition(this, range);
        }

        /// <summary>
        /// The position conditioned in the list
        /// </summary>
        /// <param name="conditional">the list condition</param>
        /// <returns></returns>
        public ListPosition<T> If(Func<IEnumerable<T>, int, bool> conditional)
        {
            return new IfList(this, conditional);
        }

        /// <summary>
        /// The Position conditioned in the current item
        /// </summary>
        /// <param name="conditional">a condition based on current item</param>
        /// <returns>camee position conditioned</returns>
        public ListPosition<T> If(Func<T, bool> conditional)
        {
            return new IfCurrentPosition(this, conditional);
        }

        /// <summary>
        /// The position conditioned on the item being alone
        /// </summary>
        /// <returns>the condition on only one item in the list</returns>
        public ListPosition<T> IfIsAlone()
        {
            return new IfList(this, (l, count) => count == 1);
        }

        /// <summary>
        /// The position conditioned on the list not being empty
        /// </summary>
        /// <returns>the condition on the list not being empty.
        /// equivalent to count > 0
        /// </returns>
        public ListPosition<T> IfNotEmpty()
        {
            return new IfList(this, (l, count) => count > 0);
        }

        /// <summary>
        /// Position conditioned on the next item neing the right kind of item
        /// </summary>
        /// <param name="conditional"></param>
        /// <returns>the next item relative condition</returns>
        public ListPosition<T> IfNextIs(Func<T, bool> conditional)
        {
            return new IfOthersPosition(this, (Next(), conditional));
        }

        /// <summary>
        /// Position conditioned on the previous item neing the right kind of item
        /// </summary>
        /// <param name="conditional"></param>
        /// <returns>the previous item relative condition</returns>
        public ListPosition<T> IfPreviousIs(Func<T, bool> conditional)
        {
            return new IfOthersPosition(this, (Previous(), conditional));
        }

        /// <summary>
        /// Position conditioned on this position and some other position
        /// </summary>
        /// <param name="other">the position</param>
        /// <param name="conditional">the condition on the item of the other position</param>
        /// <returns>the conditioned position</returns>
        public ListPosition<T> IfOtherIs(ListPosition<T> other, Func<T, bool> conditional)
        {
            return new IfOthersPosition(this, (other, conditional));
        }

        /// <summary>
        /// Confitioned on the item at this position and the others' position
        /// </summary>
        /// <param name="othersConditions">others' positions</param>
        /// <returns>a position with alllist position conditions</returns>
        public ListPosition<T> IfOthersAre(params (ListPosition<T> position, Func<T, bool> conditional)[] othersConditions)
        {
            return new IfOthersPosition(this, othersConditions);
        }


        /// <summary>
        /// a range from this position plus a range count
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public ListRange<T> Take(int count)
        {
            // The end is the item before this position plus count, and the range treats it as
            // inclusive. For example, a start at 2 with Take(3) gives end 4. Past the list's end,
            // the end falls back to Bottom.
            return ListRange<T>.Positions(this, new OffsetPosition(this, count).Previous().WithFallback(Bottom()));
        }

        /// <summary>
        /// a range from this position to another one.
        /// useful to create a replace collection.
        /// </summary>
        /// <param name="end"></param>
        /// <returns></returns>
        public ListRange<T> Take(ListPosition<T> end)
        {
            // A missing end falls back to the window's last item, so the range runs from this
            // position to the bottom.
            return ListRange<T>.Positions(this, end.WithFallback(Bottom()));
        }

        public int FindIndex(List<T> list)
        {
            return this.FindIndex(0, list.Count, list);
        }

        public int FindIndexInRange(int startIndex, int count, List<T> list)
        {
            return this.FindIndex(startIndex, count, list);
        }

        private class InRangePosition : ListPosition<T>
        {
            private ListPosition<T> _mainPosition;
            private ListRange<T> _inRange;
            public InRangePosition(ListPosition<T> mainPosition, ListRange<T> range)
            {
                this._mainPosition = mainPosition;
                this._inRange = range;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                (int startIndex, int endIndex) inRange = this._inRange.FindIndexInRange(startIndex, count, list);
                var (startRange, endRange) = inRange;
                // If either end of the range is missing, the whole position is unresolved.
                if (startRange < 0 || endRange < 0) return -1;
                // Inclusive end to count, e.g. a range of 3..6 gives the window start 3, count 4.
                int newCount = endRange - startRange + 1;
                return this._mainPosition.FindIndex(startRange, newCount, list);
            }
        }
        private class OffsetPosition : ListPosition<T>
        {
            private ListPosition<T> _mainPosition;
            private int _offset;

            public OffsetPosition(ListPosition<T> mainPosition, int offset)
            {
                this._mainPosition = mainPosition;
                this._offset = offset;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // One past the last window index. It is accepted as a result so that Next() of the
                // last item can be used as an append slot.
                var endIndex = startIndex + count;
                var mainPositionIndex = this._mainPosition.FindIndex(startIndex, count, list);
                // Also catches -1 from an unresolved main position.
                if (mainPositionIndex < startIndex)
                {
                    return -1;
                }

                var newIndex = mainPositionIndex + this._offset;

                if (newIndex < startIndex)
                {
                    return -1;
                }

                // With window 0..3 (count 4), Bottom().Next() gives 4 and is accepted, while an
                // offset of 2 gives 5 and is rejected.
                if (newIndex > endIndex)
                {
                    return -1;
                }
                return newIndex;
            }
        }

        private class IfList : ListPosition<T>
        {
            private readonly ListPosition<T> _position;
            private readonly Func<IEnumerable<T>, int, bool> _conditional;

            public IfList(ListPosition<T> position, Func<IEnumerable<T>, int, bool> conditional)
            {
                this._position = position;
                this._conditional = conditional;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // The condition sees only the window's items and its count. A null condition
                // counts as passing, because null?.Invoke is null, not false.
                if (this._conditional?.Invoke(list.Skip(startIndex).Take(count), count) is false)
                {
                    return -1;
                }
                return this._position.FindIndex(startIndex, count, list);
            }
        }

        private class IfCurrentPosition : ListPosition<T>
        {
            private readonly ListPosition<T> _position;
            private readonly Func<T, bool> _conditional;

            public IfCurrentPosition(ListPosition<T> position, Func<T, bool> conditional)
            {
                this._position = position;
                this._conditional = conditional;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                int currentIndex = this._position.FindIndex(startIndex, count, list);
                // A missing index (-1) gives default(T) here, so the condition is tested against
                // default. If it passes, the -1 is returned unchanged.
                T item = list.ElementAtOrDefault(currentIndex);
                if (this._conditional?.Invoke(item) is false)
                {
                    return -1;
                }
                return currentIndex;
            }
        }

        private class IfOthersPosition : ListPosition<T>
        {
            private readonly ListPosition<T> _position;
            private readonly (ListPosition<T> position, Func<T, bool> conditional)[] _conditions;

            public IfOthersPosition(ListPosition<T> position, params (ListPosition<T> position, Func<T, bool> conditional)[] conditions)
            {
                this._position = position;
                this._conditions = conditions;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // Every other position is resolved in the same window and all conditions must
                // hold. An empty array makes this the plain position.
                foreach ((ListPosition<T> position, Func<T, bool> conditional) in this._conditions)
                {
                    int currentIndex = position.FindIndex(startIndex, count, list);
                    T item = list.ElementAtOrDefault(currentIndex);
                    // As with IfCurrentPosition, a missing other position gives default(T), and a
                    // null condition passes.
                    if (conditional?.Invoke(item) is false)
                    {
                        return -1;
                    }
                }
                return this._position.FindIndex(startIndex, count, list);
            }
        }

        private class ItemPosition : ListPosition<T>
        {
            private T _item;

            public ItemPosition(T item)
            {
                this._item = item;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // Finds the first occurrence in the window using List.IndexOf's default equality.
                return list.IndexOf(this._item, startIndex, count);
            }
        }

        private class FallbackPosition : ListPosition<T>
        {
            private ListPosition<T> _mainPosition;
            private ListPosition<T> _fallbackPosition;

            public FallbackPosition(ListPosition<T> mainPosition, ListPosition<T> fallbackPosition)
            {
                this._mainPosition = mainPosition;
                this._fallbackPosition = fallbackPosition;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                int numIndex = this._mainPosition.FindIndex(startIndex, count, list);
                if (numIndex >= 0) return numIndex;
                return this._fallbackPosition.FindIndex(startIndex, count, list);
            }
        }

        private class HardcodedPosition : ListPosition<T>
        {
            private int _position;

            public HardcodedPosition(int position)
            {
                this._position = position;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // Ignores the window and checks only against the whole list.
                if (this._position >= 0 && this._position < list.Count)
                    return this._position;
                return -1;
            }
        }

        private class TopPosition : ListPosition<T>
        {
            public static readonly TopPosition Instance = new();

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // Returns startIndex even for an empty window, so Top never reports not found.
                return startIndex;
            }
        }

        private class BottomPosition : ListPosition<T>
        {
            public static readonly BottomPosition Instance = new();

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // On an empty window this is startIndex - 1, e.g. -1 for an empty list, which
                // reads as not found.
                return startIndex + count - 1;
            }
        }

        private class AppendPosition : ListPosition<T>
        {
            public static readonly AppendPosition Instance = new();

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // The slot one past the last item, e.g. 5 for a 5-item list, for inserting at the
                // end.
                return startIndex + count;
            }
        }

        private class FirstPosition : ListPosition<T>
        {
            private Predicate<T> _predicate;

            public FirstPosition(Predicate<T> predicate)
            {
                this._predicate = predicate;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // Returns -1 when no item in the window matches.
                return list.FindIndex(startIndex, count, this._predicate);
            }
        }

        private class LastPosition : ListPosition<T>
        {
            private Predicate<T> _predicate;

            public LastPosition(Predicate<T> predicate)
            {
                this._predicate = predicate;
            }

            protected override int FindIndex(int startIndex, int count, List<T> list)
            {
                // Searches backwards from the window's last index across count items, returning
                // the match nearest the bottom.
                return list.FindLastIndex(startIndex + count - 1, count, this._predicate);
            }
        }
    }
}
