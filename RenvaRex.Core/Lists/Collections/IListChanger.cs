/*
 * Top-level fluent editor for a sectioned list. Changes are attached to each section, either as a
 * builder or through a callback, and sections can be cleared or dropped when empty.
 */
namespace RenvaRex.Core.Lists.Collections
{
    using System;
    using System.Collections.Generic;

    public interface IListChanger<T> : IListChangerApplyer<T>
    {
        IListChanger<T> WithSection(SectionPosition<T> sectionPosition, Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder);

        IListChanger<T> WithSection(SectionPosition<T> sectionPosition, IChangesBuilder<T> changes);

        IListChanger<T> RemoveEmptySections();

        IListChanger<T> ClearAll();

        /// <summary>
        /// Both SwitchAll forms return only the applyer, so ApplyAsync is the sole step left after
        /// them.
        /// </summary>
        IListChangerApplyer<T> SwitchAll(IEnumerable<IEnumerable<T>> items);

        IListChangerApplyer<T> SwitchAll(SectionPosition<T> fromSection, SectionPosition<T> toSection, IEnumerable<IEnumerable<T>> items);
    }
}
