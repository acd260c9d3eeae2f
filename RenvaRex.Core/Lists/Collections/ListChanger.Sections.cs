/*
 * Collects change builders aimed at sections and applies them to a SectionedList. Each
 * WithSection, SwitchAll or ClearAll call appends a position-and-builder pair to _builders and
 * returns the same changer, so calls chain. Execute later resolves each position to sections and
 * runs every builder operation on that section's own list. It shifts the results by the section's
 * offset and passes them to OrderMergeBatchFilter. SwitchAll and ClearAll also set a flag that
 * makes Execute drop empty sections afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.Lists.Collections;

public partial class ListChanger<T> : IListChanger<T>, IListChangerApplyer<T>
{

    /// <summary>
    /// Registration order is kept, because Execute sorts operations by Type with a stable OrderBy,
    /// so operations of equal Type run in the order their builders were added.
    /// </summary>
    private List<SectionChanges> _builders = new List<SectionChanges>();
    private bool _removeEmptySections;

    public ListChanger() : this(null)
    {

    }


    /// <summary>
    /// OrderBy reads its whole input before yielding anything, so every section position is
    /// resolved before any operation runs. Positions that resolve to a null section are skipped.
    /// OrderMergeBatchFilter returns a materialized list, so all operations have run before empty
    /// sections are cleared.
    /// </summary>
    protected IReadOnlyList<OperationResult> Execute(bool isBatch, SectionedList<T> items)
    {
        // Apply the builders
        var operations = _builders.SelectMany(sectionChanges =>
                {
                    var sections = sectionChanges.SectionPosition.GetSections(items);
                    return sections.Select(section => (sectionChanges, section));
                })
                .Where(a => a.section != null)
                .SelectMany(a => a.sectionChanges.Builder.Operations, (a, operation) => (a, operation))
                .OrderBy(a => a.operation.Type)
                .SelectMany(
                    a => ExecuteOperation(a.operation, items, a.Item1.section, isBatch)
                                            .Select(result => (a, result))
                                            .Where(a => a.result != null)
                                            .Select(a => a.result!)).OrderMergeBatchFilter(isBatch);

        if (_removeEmptySections)
        {
            items.ClearEmptySections();
        }

        return operations;
    }

    /// <summary>
    /// The action works on the section's own list with section-local indexes. Each result is then
    /// shifted by the section's offset in the whole list, so the returned indexes can be merged
    /// across sections.
    /// </summary>
    private IReadOnlyList<OperationResult> ExecuteOperation(ListOperations<T> operation, SectionedList<T> sectionList, IListSection<T>? section, bool isBatch)
    {
        var internalList = sectionList.ListFor(section);
        var offset = sectionList.OffsetFor(section);

        var operationResult = operation.Action.Invoke(internalList, isBatch);

        foreach (var result in operationResult)
        {
            result.OffsetBy(offset);
        }

        return operationResult;
    }

    public IListChanger<T> WithSection(SectionPosition<T> sectionPosition, Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder)
    {
        // The sub-builder gets a fresh ListChanges, and whatever it returns is what is stored.
        _builders.Add(new SectionChanges(sectionPosition, subBuilder(new ListChanges<T>())));
        return this;
    }

    public IListChanger<T> WithSection(SectionPosition<T> sectionPosition, IChangesBuilder<T> changes)
    {
        // Unlike the delegate overload, this overload replaces a null position with the default
        // section.
        _builders.Add(new SectionChanges(sectionPosition ?? SectionPosition<T>.Default(), changes));
        return this;
    }

    /// <summary>
    /// Group n switches section n, or a newly appended section if section n does not exist. All
    /// sections from the group count onward are cleared and then removed as empty. For example,
    /// with three sections and two groups, sections 0 and 1 are switched and section 2 is cleared
    /// and dropped.
    /// </summary>
    public IListChangerApplyer<T> SwitchAll(IEnumerable<IEnumerable<T>> groupItems)
    {
        int groupCount = 0;
        foreach (var eachGroup in groupItems)
        {
            SectionPosition<T> sectionPosition = SectionPosition<T>.Index(groupCount).WithFallback(SectionPosition<T>.NewAppend());
            // Items match by Equals over the full range, and null is passed as the last Switch
            // argument.
            var operationsForThis = new ListChanges<T>().Switch(ListRange<T>.Full(), eachGroup, (a, b) => a.Equals(b), null);
            _builders.Add(new SectionChanges(sectionPosition, operationsForThis));
            groupCount++;
        }

        _builders.Add(new SectionChanges(SectionPosition<T>.FromIndexToBottom(groupCount), new ListChanges<T>().Clear()));

        return RemoveEmptySections();
    }

    /// <summary>
    /// Sections from fromSection to toSection are cleared. Then, taking the groups in reverse, each
    /// group gets a new section placed with NewBefore(fromSection).
    /// </summary>
    public IListChangerApplyer<T> SwitchAll(SectionPosition<T> fromSection, SectionPosition<T> toSection, IEnumerable<IEnumerable<T>> groupItems)
    {
        _builders.Add(new SectionChanges(fromSection.Take(toSection), new ListChanges<T>().Clear()));
        foreach (var eachGroup in groupItems.Reverse())
        {
            SectionPosition<T> sectionPosition = SectionPosition<T>.NewBefore(fromSection);
            var operationsForThis = new ListChanges<T>().Switch(ListRange<T>.Full(), eachGroup, (a, b) => a.Equals(b), null);
            _builders.Add(new SectionChanges(sectionPosition, operationsForThis));
        }

        return RemoveEmptySections();
    }

    public IListChanger<T> ClearAll()
    {
        _builders.Add(new SectionChanges(SectionPosition<T>.All(), new ListChanges<T>().Clear()));

        return RemoveEmptySections();
    }

    /// <summary>
    /// This only sets a flag that stays on for this changer; the removal itself happens once, at
    /// the end of Execute.
    /// </summary>
    public IListChanger<T> RemoveEmptySections()
    {
        _removeEmptySections = true;
        return this;
    }

    /// <summary>
    /// Pairs a section position with the builder whose operations run on every section that
    /// position resolves to.
    /// </summary>
    private class SectionChanges
    {
        public SectionPosition<T> SectionPosition { get; }
        public IChangesBuilder<T> Builder { get; }

        public SectionChanges(SectionPosition<T> sectionPosition, IChangesBuilder<T> builder)
        {
            SectionPosition = sectionPosition;
            Builder = builder;
        }
    }
}
