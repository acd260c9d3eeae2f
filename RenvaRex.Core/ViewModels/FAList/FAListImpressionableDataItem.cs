using RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// A data row for a post whose showing is tracked as an impression.
/// </summary>
public class FAListImpressionableDataItem : FAListDataItem
{
    public FAListImpressionableDataItem(int listItemHashFactorId = 0) : base(listItemHashFactorId)
    {
    }

    public string ImpressionId { get; set; }
    public EntityType EntityType { get; set; }
}
