using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

/// <summary>
/// Section header in a catch statistics list.
/// </summary>
public class CatchStatsHeaderListItem : IHeaderListItem, ICatchStatsPortionListItem
{
    public AttributedText Name { get; set; }
    public CatchStatsListPortion PartOf { get; set; }
}
