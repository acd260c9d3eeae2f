namespace RenvaRex.Core.Models.UI;

/// <summary>
/// One row of a picker column: its position, the text shown and the number it stands for.
/// </summary>
public class OptionRowData
{
  public int Index { get; set; }

  public string Display { get; set; }

  public double Value { get; set; }
}
