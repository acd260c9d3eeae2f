namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// A row of a tackle gear list: a product, a header, a message, an ad or a loading row.
/// </summary>
public interface ITackleGearItemViewModel
{
}
