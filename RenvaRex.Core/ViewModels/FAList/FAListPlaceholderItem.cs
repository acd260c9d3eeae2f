namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// A loading placeholder row shown while a list page loads.
/// </summary>
public class FAListPlaceholderItem : IFAItem
{
}
