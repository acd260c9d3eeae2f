using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// The primary image of a data row and how it is shaped and scaled.
/// </summary>
public class FAListDataItemImage
{
    public Media Image { get; set; }
    public ImageStyle ImageStyle { get; set; }
    public Aspect Aspect { get; set; }
}
