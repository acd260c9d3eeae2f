namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// A section header shown in the large style, as above a feed's top lures.
/// </summary>
public class TackleGearBigHeaderItemViewModel : TackleGearHeaderItemViewModel
{
    public TackleGearBigHeaderItemViewModel(string title) : base(title)
    {
    }
}
