using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.Converters;

/// <summary>
/// A location list row (body of water, place or site) that the search and nearby lists rebuild in
/// place when the entity's review summary changes.
/// </summary>
public class VisibilityFAListDataItem : FAListDataItem
{
}
