using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

/// <summary>
/// A gear row that has stores selling it, so it carries a buy-now button.
/// </summary>
public class TackleGearBuyNowCatchStatsListItem : TackleGearCatchStatsListItem, IButtonListItem
{
    public TackleGearBuyNowCatchStatsListItem(TackleGearCatchStatsModel model) : base(model)
    {
        Stores = model.Stores;
    }

    public IReadOnlyList<Seller> Stores { get; }
    public string ResponseId { get; set; }
    public string CommandTitle { get; set; }
    public Media CommandImage { get; set; }
    public IMvxCommand<IListItem> Command { get; set; }
}
