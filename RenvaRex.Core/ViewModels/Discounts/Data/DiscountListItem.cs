using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Discounts.Data;

/// <summary>
/// A discount row: the brand, the offer title under it, its badges and its action.
/// </summary>
public class DiscountListItem : IDiscountListItem
{
    public string Id { get; set; }
    public AttributedText Name { get; set; }
    public string Subtitle { get; set; }
    public Media Media { get; set; }
    public bool ShowVipOnly { get; set; }
    public bool ShowActionButton { get; set; }
    public bool ShowAsDisabled { get; set; }
    public bool ShowZeroRemaining { get; set; }
    public bool HasAnyBadges => ShowVipOnly || ShowZeroRemaining || IsExpired;
    public bool IsExpired { get; set; }
    public string ActionText { get; set; }
    public string ExpirationDate { get; set; }
}
