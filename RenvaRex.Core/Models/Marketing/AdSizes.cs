namespace RenvaRex.Core.Models.Marketing;

/// <summary>
/// Size of a delivered banner ad and the width it was requested for.
/// </summary>
public class AdSizes
{
    public int IdealWidth { get; set; }
    public int IdealHeight { get; set; }
    public float RequestedWidth { get; set; }
}
