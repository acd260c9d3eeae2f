using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.TackleGear;

/// <summary>
/// A tackle gear product: category, brand, product line and model, with its photo, stores and
/// reviews. Custom gear is created by the user and carries the same shape.
/// </summary>
public class TackleGearProduct : IReviewEnabledEntity
{
    public string Id { get; set; }
    public IdDescription<int> Category { get; set; }
    public IdDescriptionWithPhoto<string> Manufacturer { get; set; }
    public IdDescription<string> ProductGroup { get; set; }
    public IdDescription<string> Product { get; set; }
    public string Description { get; set; }
    public Media PhotoMedia { get; set; }
    public ReviewSummary? ReviewSummary { get; set; }
    public IReadOnlyList<Seller>? Stores { get; set; }
    public bool InUserTackleBox { get; set; }
    public bool IsCustom { get; set; }
    public string ResponseId { get; set; }

    public EntityType Type => EntityType.TackleGearProduct;
    public bool HasReviews => ReviewSummary?.HasReviews ?? false;

    /// <summary>
    /// The model name.
    /// </summary>
    public AttributedText Name => Product?.Description;

    /// <summary>
    /// A shallow copy; the id-description parts are shared with the original.
    /// </summary>
    public TackleGearProduct Copy() => (TackleGearProduct)MemberwiseClone();

    /// <summary>
    /// Custom gear keeps its model name in Product.Description.
    /// </summary>
    public void UpdateCustomProduct(string name)
    {
        Product ??= new IdDescription<string> { Id = Id };
        Product.Description = name;
    }

    /// <summary>
    /// Custom gear keeps its product line name in ProductGroup.Description.
    /// </summary>
    public void UpdateCustomProductGroup(string name)
    {
        ProductGroup ??= new IdDescription<string>();
        ProductGroup.Description = name;
    }

    public GearSummary ToGearSummary()
    {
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

    public TackleGearProductSummary ToTackleGearProductSummary(bool isCustom)
    {
        return new TackleGearProductSummary
        {
            Id = Id,
            Category = Category,
            Manufacturer = Manufacturer,
            ProductGroup = ProductGroup,
            Product = Product,
            PhotoMedia = PhotoMedia,
            ReviewSummary = ReviewSummary,
            Stores = Stores,
            InUserTackleBox = InUserTackleBox,
            IsCustom = isCustom,
            ResponseId = ResponseId
        };
    }
}
