namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// A section title row.
/// </summary>
public class FAListHeaderItem : IFAItem
{
    public string Title { get; set; }
}
