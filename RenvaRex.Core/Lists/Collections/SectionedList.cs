namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// Keeps the items of a list split into ordered sections. Each section owns its items; the flat
/// list is the sections one after another. There is always a default section, which is never
/// dropped by <see cref="ClearEmptySections"/>.
/// </summary>
/// <typeparam name="T">Type of the items.</typeparam>
public class SectionedList<T>
{
    private readonly List<Section> _sections = new();

    public SectionedList()
        : this(null)
    {
    }

    /// <summary>
    /// The given items go into the default section.
    /// </summary>
    public SectionedList(IEnumerable<T> items)
    {
        var defaultSection = new Section(items);
        _sections.Add(defaultSection);
        DefaulSection = defaultSection;
    }

    /// <summary>
    /// The section used when no other section is named.
    /// </summary>
    public IListSection<T> DefaulSection { get; }

    public int SectionCount => _sections.Count;

    /// <summary>
    /// Total number of items over all sections.
    /// </summary>
    public int Count => _sections.Sum(s => s.Count);

    public IEnumerable<IListSection<T>> AllSections() => _sections.ToList();

    /// <summary>
    /// Each section with its own items, in list order.
    /// </summary>
    public IEnumerable<(IListSection<T>, List<T>)> EnumerateSections() => _sections.Select(s => ((IListSection<T>)s, s.Items)).ToList();

    /// <summary>
    /// -1 when the section is null or not part of this list.
    /// </summary>
    public int SectionIndex(IListSection<T> section) => section is Section s ? _sections.IndexOf(s) : -1;

    /// <summary>
    /// Null when the index is out of range.
    /// </summary>
    public IListSection<T> SectionAtIndex(int index) => index >= 0 && index < _sections.Count ? _sections[index] : null;

    public IListSection<T> FirstSection() => _sections.FirstOrDefault();

    public IListSection<T> LastSection() => _sections.LastOrDefault();

    /// <summary>
    /// Appends a new empty section at the bottom.
    /// </summary>
    public IListSection<T> CreateNewSection() => InsertNewSection(_sections.Count);

    /// <summary>
    /// Inserts a new empty section; the index is clamped to the valid range.
    /// </summary>
    public IListSection<T> InsertNewSection(int index)
    {
        var section = new Section(null);
        _sections.Insert(Math.Clamp(index, 0, _sections.Count), section);
        return section;
    }

    /// <summary>
    /// The live items of the section (the default section for null). Changes made to the returned
    /// list are changes to the section.
    /// </summary>
    public List<T> ListFor(IListSection<T> section) => ((section as Section) ?? (Section)DefaulSection).Items;

    /// <summary>
    /// Index in the flat list of the first item of the section.
    /// </summary>
    public int OffsetFor(IListSection<T> section)
    {
        var target = (section as Section) ?? (Section)DefaulSection;
        int offset = 0;
        foreach (var s in _sections)
        {
            if (s == target)
            {
                return offset;
            }
            offset += s.Count;
        }
        return offset;
    }

    /// <summary>
    /// Drops every empty section except the default one.
    /// </summary>
    public void ClearEmptySections()
    {
        _sections.RemoveAll(s => s.Count == 0 && s != DefaulSection);
    }

    /// <summary>
    /// Finds the section and the index inside it for a flat insert position. A position on a
    /// boundary goes to the default section when that one touches it, otherwise to the earlier
    /// section.
    /// </summary>
    public (IListSection<T> section, int localIndex) SectionForInsert(int flatIndex)
    {
        int offset = 0;
        (IListSection<T>, int)? found = null;
        foreach (var s in _sections)
        {
            if (flatIndex >= offset && flatIndex <= offset + s.Count)
            {
                if (s == DefaulSection)
                {
                    return (s, flatIndex - offset);
                }
                found ??= (s, flatIndex - offset);
            }
            offset += s.Count;
        }
        return found ?? (DefaulSection, ListFor(DefaulSection).Count);
    }

    /// <summary>
    /// Finds the section and the index inside it holding the item at a flat index.
    /// </summary>
    public (IListSection<T> section, int localIndex) SectionForItem(int flatIndex)
    {
        int offset = 0;
        foreach (var s in _sections)
        {
            if (flatIndex >= offset && flatIndex < offset + s.Count)
            {
                return (s, flatIndex - offset);
            }
            offset += s.Count;
        }
        throw new ArgumentOutOfRangeException(nameof(flatIndex));
    }

    /// <summary>
    /// All items, section after section.
    /// </summary>
    public List<T> Flatten() => _sections.SelectMany(s => s.Items).ToList();

    /// <summary>
    /// Empties every section; the sections themselves stay.
    /// </summary>
    public void ClearItems()
    {
        foreach (var s in _sections)
        {
            s.Items.Clear();
        }
    }

    /// <summary>
    /// A section's items live in Items; the shadow holds the copy last committed with
    /// CommitChangesToShadow, and IsolateShadowContext puts that copy back.
    /// </summary>
    private class Section : IListSection<T>
    {
        private List<T> _shadow;

        public Section(IEnumerable<T> items)
        {
            Items = items?.ToList() ?? new List<T>();
            _shadow = Items.ToList();
        }

        public List<T> Items { get; private set; }

        public int Count => Items.Count;

        public void CommitChangesToShadow()
        {
            _shadow = Items.ToList();
        }

        public void IsolateShadowContext()
        {
            Items = _shadow.ToList();
        }
    }
}
