namespace RenvaRex.Core.Utilities.Marketing.Data;

/// <summary>
/// The space a view has for a banner ad, in dp: the width to fill and the height band a banner
/// may take once stretched to that width. The view sets it before ads are requested.
/// </summary>
public class AdBannerSize
{
    public float? IdealWidth { get; set; }

    public float? MinHeight { get; set; }

    public float? MaxHeight { get; set; }
}
