/*
 * Convenience overloads that turn a section object, an item, the default, all sections, a new
 * appended section or a given position into a SectionPosition and forward to
 * IListChanger.WithSection. Each overload returns whatever that WithSection call returns, so calls
 * can chain.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Lists.Collections;

public static class ListChangerExtensions
{
    public static IListChanger<T> WithSectionSwitch<T>(this IListChanger<T> changer, IListSection<T> section, IEnumerable<T> items) where T : class
    {
        // The switch covers the section passed in, wrapped with SectionPosition.Item, and uses the
        // builder's Switch with the given items.
        return changer.WithSection(SectionPosition<T>.Item(section), b => b.Switch(items));
    }

    public static IListChanger<T> WithDefaultSectionSwitch<T>(this IListChanger<T> changer, IEnumerable<T> items) where T : class
    {
        // Same as WithSectionSwitch, but aimed at SectionPosition.Default().
        return changer.WithSection(SectionPosition<T>.Default(), b => b.Switch(items));
    }

    public static IListChanger<T> WithSection<T>(this IListChanger<T> changer, IListSection<T> section, System.Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder)
    {
        return changer.WithSection(SectionPosition<T>.Item(section), subBuilder);
    }

    public static IListChanger<T> WithSection<T>(this IListChanger<T> changer, IListSection<T> section, IChangesBuilder<T> changes)
    {
        return changer.WithSection(SectionPosition<T>.Item(section), changes);
    }

    /// <summary>
    /// SectionPosition.All() resolves to many sections, so the sub-builder's operations run once on
    /// each of them.
    /// </summary>
    public static IListChangerApplyer<T> WithAllSections<T>(this IListChanger<T> changer, System.Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder)
    {
        return changer.WithSection(SectionPosition<T>.All(), subBuilder);
    }

    public static IListChangerApplyer<T> WithAllSections<T>(this IListChanger<T> changer, IChangesBuilder<T> changes)
    {
        return changer.WithSection(SectionPosition<T>.All(), changes);
    }

    public static IListChanger<T> WithDefaultSection<T>(this IListChanger<T> changer, System.Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder)
    {
        return changer.WithSection(SectionPosition<T>.Default(), subBuilder);
    }

    public static IListChanger<T> WithDefaultSection<T>(this IListChanger<T> changer, IChangesBuilder<T> changes)
    {
        return changer.WithSection(SectionPosition<T>.Default(), changes);
    }

    /// <summary>
    /// NewAppend targets a section appended at the end rather than an existing one.
    /// </summary>
    public static IListChanger<T> WithNewSection<T>(this IListChanger<T> changer, System.Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder)
    {
        return changer.WithSection(SectionPosition<T>.NewAppend(), subBuilder);
    }

    public static IListChanger<T> WithNewSection<T>(this IListChanger<T> changer, IChangesBuilder<T> changes)
    {
        return changer.WithSection(SectionPosition<T>.NewAppend(), changes);
    }

    /// <summary>
    /// The target section is found through the item's position, by looking for the section that
    /// contains it.
    /// </summary>
    public static IListChanger<T> WithSectionContaining<T>(this IListChanger<T> changer, T item, System.Func<IChangesBuiderMixed<T>, IChangesBuilder<T>> subBuilder)
    {
        return changer.WithSection(SectionPosition<T>.Containing(ListPosition<T>.ItemPos(item)), subBuilder);
    }

    public static IListChanger<T> WithSectionContaining<T>(this IListChanger<T> changer, T item, IChangesBuilder<T> changes)
    {
        return changer.WithSection(SectionPosition<T>.Containing(ListPosition<T>.ItemPos(item)), changes);
    }
}

/// <summary>
/// Holds switch helpers that take an explicit position and range instead of a section object.
/// </summary>
public static class ListChangerExtensionsSpecials
{
    // Specialized implementations

    public static IListChanger<T> WithSectionSwitch<T>(this IListChanger<T> changer, SectionPosition<T> sectionPosition, ListRange<T> range, IEnumerable<T> items) where T : class
    {
        // Unlike the Switch calls above, this one passes the given range, so only that part of the
        // section is compared with the new items.
        return changer.WithSection(sectionPosition, b => b.Switch(range, items));
    }
}
