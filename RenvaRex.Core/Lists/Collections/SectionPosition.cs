using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.Lists.Collections
{
    /// <summary>
    /// A section position represents a position for a section on a SectionedList`1
    /// this are abstract observers for a section with the pourpose to iterate over the collection with sections instead of list items
    /// those are backwards subscribing.
    /// The idea is to create a consumable set of positions to apply to a SectionedList`1 to effectivelly Add/Insert/Replace/Clear a desired range on the List
    /// </summary>
    public abstract class SectionPosition<T>
    {
        /// <summary>
        /// finds suitable sections on the collection to be enumerated
        /// </summary>
        /// <param name="sectionedList">collection of sections</param>
        /// <returns></returns>
        protected abstract IEnumerable<IListSection<T>> FindSections(SectionedList<T> sectionedList);

        /// <summary>
        /// represents the top-most section of the list, the section at index 0
        /// </summary>
        /// <returns>a newly created position for the top most section</returns>
        public static SectionPosition<T> First()
        {
            // Each call returns a new instance, so positions can be built and held without sharing
            // state.
            return new FirstSection();
        }

        /// <summary>
        /// represents the bottom-most section of the list
        /// </summary>
        /// <returns>a newly created relative to the bottom section</returns>
        public static SectionPosition<T> Last()
        {
            return new LastSection();
        }

        /// <summary>
        /// A section with index on the collection
        /// </summary>
        /// <param name="index"></param>
        /// <returns>a section at the given index</returns>
        public static SectionPosition<T> Index(int index)
        {
            return new Indexed(index);
        }

        /// <summary>
        /// the instance section, with no validation if it is contained on the collection.
        /// please use with caution
        /// </summary>
        /// <param name="section"></param>
        /// <returns>said inconditional position</returns>
        public static SectionPosition<T> Item(IListSection<T> section)
        {
            return new Instance(section);
        }

        /// <summary>
        /// Finds the section containing the given item
        /// </summary>
        /// <param name="item"></param>
        /// <returns>the first section holding the item</returns>
        public static SectionPosition<T> Containing(T item)
        {
            return new ContainsItem(ListPosition<T>.ItemPos(item));
        }

        /// <summary>
        /// Finds the section containing given list position
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static SectionPosition<T> Containing(ListPosition<T> item)
        {
            return new ContainsItem(item);
        }

        /// <summary>
        /// Same as Containing(ListPosition): the first section in which the given list position
        /// resolves to an index of 0 or more.
        /// </summary>
        public static SectionPosition<T> Where(ListPosition<T> item)
        {
            return new ContainsItem(item);
        }

        /// <summary>
        /// The section whose elements correspond to the predicate
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static SectionPosition<T> Where(Func<IReadOnlyList<T>, bool> where)
        {
            return new WhereSection(where);
        }

        /// <summary>
        /// the pre defined default section of the collection.
        /// this is just a convenient way to use it. you may perform the same results with any other posible type
        /// </summary>
        /// <returns>the default section position</returns>
        public static SectionPosition<T> Default()
        {
            return new DefaultSection();
        }

        /// <summary>
        /// section creator for a position of a new section at the bottom most of the collection
        /// </summary>
        /// <returns>the section creator</returns>
        public static SectionPosition<T> NewAppend()
        {
            return new CreatorAppend();
        }

        /// <summary>
        /// the section creator for a position of a new section at the top most of the collection
        /// </summary>
        /// <returns>the section creator</returns>
        public static SectionPosition<T> NewTop()
        {
            return new CreatorTop();
        }
        /// <summary>
        /// the section creator for a position of a new section after any given position
        /// </summary>
        /// <param name="position">the other position</param>
        /// <returns>the section creator</returns>
        public static SectionPosition<T> NewAfter(SectionPosition<T> position)
        {
            // Offset 1 inserts at the base section's index plus one, directly below it.
            return new CreatorInsert(position, 1);
        }

        public static SectionPosition<T> NewAfter(IListSection<T> section)
        {
            return new CreatorInsert(SectionPosition<T>.Item(section), 1);
        }

        public static SectionPosition<T> NewBefore(SectionPosition<T> position)
        {
            // Offset 0 inserts at the base section's own index, so the new section takes that slot
            // and the base section moves down one.
            return new CreatorInsert(position, 0);
        }

        public static SectionPosition<T> NewBefore(IListSection<T> section)
        {
            return new CreatorInsert(SectionPosition<T>.Item(section), 0);
        }

        /// <summary>
        /// a position of all sections skipping a count from the top
        /// </summary>
        /// <param name="skip"></param>
        /// <returns></returns>
        public static SectionPosition<T> FromIndexToBottom(int skip)
        {
            // Enumerable.Skip yields nothing when skip reaches the section count, and treats a
            // negative skip as zero.
            return new AllSections(skip);
        }

        /// <summary>
        /// a position of all sections with no skip
        /// </summary>
        /// <returns></returns>
        public static SectionPosition<T> All()
        {
            return new AllSections(0);
        }

        /// <summary>
        /// a position of all sections with a subelemnt corresponding to the given list position
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static SectionPosition<T> AllWhere(ListPosition<T> item)
        {
            return new AllWhereItemSections(item);
        }

        /// <summary>
        /// a position of all sections with a subelemnt corresponding to the given list condition
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static SectionPosition<T> AllWhere(Predicate<T> where)
        {
            return new AllWhereItemSections(ListPosition<T>.Where(where));
        }

        /// <summary>
        /// a position of all sections with a condition on the section
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static SectionPosition<T> AllWhere(Func<IReadOnlyList<T>, bool> where)
        {
            return new AllWhereListSections(where);
        }

        /// <summary>
        /// aggregates all sections from the one that would be fint with the from position up to the on that with the to position
        /// </summary>
        /// <param name="from">start of the range</param>
        /// <param name="to">end of the range</param>
        /// <returns>the range of sections</returns>
        public static SectionPosition<T> Range(SectionPosition<T> from, SectionPosition<T> to)
        {
            return new RangeSections(from, to);
        }

        /// <summary>
        /// The section immediately below the current section
        /// </summary>
        /// <returns></returns>
        public SectionPosition<T> NextSection()
        {
            return new Relative(this, +1);
        }

        /// <summary>
        /// The section immediately above the current section
        /// </summary>
        /// <returns></returns>
        public SectionPosition<T> PreviousSection()
        {
            return new Relative(this, -1);
        }

        /// <summary>
        /// a fallback list position in case the curent does not exist
        /// </summary>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public SectionPosition<T> WithFallback(SectionPosition<T> fallback)
        {
            return new FallbackPosition(this, fallback);
        }

        /// <summary>
        /// the range from this to another position's section
        /// </summary>
        /// <param name="to"></param>
        /// <returns></returns>
        public SectionPosition<T> Take(SectionPosition<T> to)
        {
            return new RangeSections(this, to);
        }

        /// <summary>
        /// the backward subscription
        /// </summary>
        /// <param name="sectionedList"></param>
        /// <returns></returns>
        public IEnumerable<IListSection<T>> GetSections(SectionedList<T> sectionedList)
        {
            return FindSections(sectionedList);
        }

        /// <summary>
        /// Takes every section in list order after the first _skip.
        /// </summary>
        private class AllSections : SectionPosition<T>
        {
            private readonly int _skip;

            public AllSections(int skip)
            {
                this._skip = skip;
            }

            protected override IEnumerable<IListSection<T>> FindSections(SectionedList<T> sectionedList)
            {
                return sectionedList.AllSections().Skip(this._skip);
            }
        }

        private class AllWhereItemSections : SectionPosition<T>
        {
            private readonly ListPosition<T> _itemPos;

            public AllWhereItemSections(ListPosition<T> itemPos)
            {
                this._itemPos = itemPos;
            }

            protected override IEnumerable<IListSection<T>> FindSections(SectionedList<T> sectionedList)
            {
                // Item2 is the section's items. A section matches when the position resolves to 0
                // or more inside it. A position that always returns an index, such as
                // ListPosition.Top, therefore matches every section.
                return sectionedList.EnumerateSections().Where(c => this._itemPos.FindIndex(c.Item2) >= 0).Select(c => c.Item1);
            }
        }

        private class AllWhereListSections : SectionPosition<T>
        {
            private readonly Func<IReadOnlyList<T>, bool> _where;

            public AllWhereListSections(Func<IReadOnlyList<T>, bool> where)
            {
                this._where = where;
            }

            protected override IEnumerable<IListSection<T>> FindSections(SectionedList<T> sectionedList)
            {
                return sectionedList.EnumerateSections().Where(c => this._where(c.Item2)).Select(c => c.Item1);
            }
        }

        /// <summary>
        /// Inclusive span of sections. The start comes from the first section the from position
        /// finds, and the end from the last section the to position finds.
        /// </summary>
        private class RangeSections : SectionPosition<T>
        {
            private readonly SectionPosition<T> _from;
            private readonly SectionPosition<T> _to;

            public RangeSections(SectionPosition<T> from, SectionPosition<T> to)
            {
                this._from = from;
                this._to = to;
            }

            protected override IEnumerable<IListSection<T>> FindSections(SectionedList<T> sectionedList)
            {
                IListSection<T> fromSection = this._from.FindSections(sectionedList).FirstOrDefault();
                int fromIndex = sectionedList.SectionIndex(fromSection);
                int toIndex = sectionedList.SectionIndex(this._to.FindSections(sectionedList).LastOrDefault());
                // A to section above the from section gives an empty result rather than a reversed
                // range.
                if (fromIndex > toIndex)
                {
                    return new List<IListSection<T>>();
                }
                // Take is inclusive of both ends, e.g. fromIndex 1 and toIndex 3 give
                // Skip(1).Take(3), which is sections 1, 2 and 3.
                return sectionedList.AllSections().Skip(fromIndex).Take(toIndex - fromIndex + 1);
            }
        }

        /// <summary>
        /// Always a one-element list. When nothing is found, that element is null instead of the
        /// list being empty, so callers using FirstOrDefault still get null.
        /// </summary>
        private abstract class SingleSection : SectionPosition<T>
        {

            protected abstract IListSection<T> FindSection(SectionedList<T> sectionedList);

            protected override IEnumerable<IListSection<T>> FindSections(SectionedList<T> sectionedList)
            {
                return new List<IListSection<T>>
                {
                    this.FindSection(sectionedList),
                };
            }
        }

        /// <summary>
        /// Each resolution calls InsertNewSection again, so resolving the same creator position
        /// twice asks for two new sections.
        /// </summary>
        private class CreatorTop : SingleSection
        {
            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.InsertNewSection(0);
            }
        }

        private class CreatorAppend : SingleSection
        {
            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.CreateNewSection();
            }
        }

        private class DefaultSection : SingleSection
        {
            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.DefaulSection;
            }
        }

        private class Instance : SingleSection
        {
            private readonly IListSection<T> _section;

            public Instance(IListSection<T> section)
            {
                this._section = section;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                // A null section falls back to the default section instead of yielding null.
                return this._section ?? sectionedList.DefaulSection;
            }
        }

        private class Indexed : SingleSection
        {
            private readonly int _index;

            public Indexed(int index)
            {
                this._index = index;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.SectionAtIndex(this._index);
            }
        }

        private class FirstSection : SingleSection
        {
            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.FirstSection();
            }
        }

        private class LastSection : SingleSection
        {
            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.LastSection();
            }
        }

        private class ContainsItem : SingleSection
        {
            private readonly ListPosition<T> _itemPos;

            public ContainsItem(ListPosition<T> itemPos)
            {
                this._itemPos = itemPos;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.EnumerateSections().Where(c => this._itemPos.FindIndex(c.Item2) >= 0).Select(c => c.Item1).FirstOrDefault();
            }
        }

        private class WhereSection : SingleSection
        {
            private readonly Func<IReadOnlyList<T>, bool> _where;

            public WhereSection(Func<IReadOnlyList<T>, bool> where)
            {
                this._where = where;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                return sectionedList.EnumerateSections().Where(c => this._where(c.Item2)).Select(c => c.Item1).FirstOrDefault();
            }
        }

        private class Relative : SingleSection
        {
            private readonly int _offset;
            private readonly SectionPosition<T> _sectionPosition;

            public Relative(SectionPosition<T> sectionPosition, int offset)
            {
                this._sectionPosition = sectionPosition;
                this._offset = offset;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                // Only the first section of the base position is used, so a multi-section base
                // behaves like its top section.
                IListSection<T> current = this._sectionPosition.FindSections(sectionedList).FirstOrDefault();
                int currentIndexPos = sectionedList.SectionIndex(current);
                // Offset is +1 for NextSection and -1 for PreviousSection. An out-of-range index
                // is left to SectionAtIndex.
                IListSection<T> next = sectionedList.SectionAtIndex(currentIndexPos + this._offset);
                return next;
            }
        }

        /// <summary>
        /// Offset 0 inserts before the base section and 1 inserts after it. For example, a base at
        /// index 2 inserts at 2 or at 3.
        /// </summary>
        private class CreatorInsert : SingleSection
        {
            private SectionPosition<T> _basePosition;
            private readonly int _offset;

            public CreatorInsert(SectionPosition<T> basePosition, int offset)
            {
                this._basePosition = basePosition;
                this._offset = offset;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                // The base is resolved before inserting, so the index reflects the list before the
                // new section is added.
                IListSection<T> current = this._basePosition.FindSections(sectionedList).FirstOrDefault();
                int currentIndexPos = sectionedList.SectionIndex(current) + this._offset;
                IListSection<T> next = sectionedList.InsertNewSection(currentIndexPos);
                return next;
            }
        }

        private class FallbackPosition : SingleSection
        {
            private SectionPosition<T> _mainPosition;
            private SectionPosition<T> _fallbackPosition;

            public FallbackPosition(SectionPosition<T> mainPosition, SectionPosition<T> fallbackPosition)
            {
                this._mainPosition = mainPosition;
                this._fallbackPosition = fallbackPosition;
            }

            protected override IListSection<T> FindSection(SectionedList<T> sectionedList)
            {
                // The fallback is resolved only when the main position yields null, so a creator
                // used as the fallback inserts a section only in that case.
                return this._mainPosition.FindSections(sectionedList).FirstOrDefault() ?? this._fallbackPosition.FindSections(sectionedList).FirstOrDefault();
            }
        }
    }

}
