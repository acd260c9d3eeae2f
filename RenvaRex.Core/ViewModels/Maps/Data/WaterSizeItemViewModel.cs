/*
 * Value and display text for one water size choice; Value may be null.
 */
namespace RenvaRex.Core.ViewModels.Maps.Data;

public class WaterSizeItemViewModel
{
  public int? Value { get; set; }
  public string Text { get; set; }
}
