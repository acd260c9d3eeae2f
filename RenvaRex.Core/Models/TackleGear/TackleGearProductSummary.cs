/*
 * Holds a product model as it is listed under a product line, as
 * TackleGearProduct.ToTackleGearProductSummary builds it, and flattens it into a GearSummary. It
 * carries the fields of TackleGearProduct except Description, and it reports itself as a
 * TackleGearProduct entity.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.TackleGear;

/// <summary>
/// A product model as listed under a product line.
/// </summary>
public class TackleGearProductSummary : IReviewEnabledEntity
{
    public string Id { get; set; }
    public IdDescription<int> Category { get; set; }
    public IdDescription<string> Manufacturer { get; set; }
    public IdDescription<string> ProductGroup { get; set; }
    public IdDescription<string> Product { get; set; }
    public Media PhotoMedia { get; set; }
    public ReviewSummary? ReviewSummary { get; set; }
    public IReadOnlyList<Seller>? Stores { get; set; }
    public bool InUserTackleBox { get; set; }
    public bool IsCustom { get; set; }
    public string ResponseId { get; set; }

    public EntityType Type => EntityType.TackleGearProduct;
    /// <summary>
    /// A null summary counts as having no reviews.
    /// </summary>
    public bool HasReviews => ReviewSummary?.HasReviews ?? false;
    /// <summary>
    /// Null when Product is null.
    /// </summary>
    public AttributedText Name => Product?.Description;

    public GearSummary ToGearSummary()
    {
        // Maps fields the same way as TackleGearProduct.ToGearSummary: a missing Category gives
        // CategoryId 0, and a missing manufacturer, product line or model gives a null name.
        return new GearSummary
        {
            Id = Id,
            Description = Product?.Description,
            CategoryId = Category?.Id ?? 0,
            CategoryName = Category?.Description,
            ManufacturerName = Manufacturer?.Description,
            ProductGroupName = ProductGroup?.Description,
            Photo = PhotoMedia,
            ReviewSummary = ReviewSummary,
            Stores = Stores,
            InUserTackleBox = InUserTackleBox,
            IsCustom = IsCustom,
            ResponseId = ResponseId
        };
    }
}
