/*
 * Holds one tackle search hit as deserialized from JSON, with two properties read under different
 * JSON keys. Equality and hashing use only Id, so hits with the same Id collapse in sets.
 * ToGearSummary maps the hit into a GearSummary.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;
using Newtonsoft.Json;

namespace RenvaRex.Core.Models.TackleGear;

public class TackleGearSearchResultItem : BaseModel, IReviewEnabledEntity
{
    public string Id { get; set; }
    public string Title { get; set; }
    public IdDescription<int> Category { get; set; }
    public IdDescription<string> Manufacturer { get; set; }
    public IdDescription<string> Group { get; set; }
    public ReviewSummary? ReviewSummary { get; set; }
    public IReadOnlyList<Seller>? Stores { get; set; }
    /// <summary>
    /// The JSON key "IsInBox" fills InUserTackleBox, and the key "Photo" fills Photo.
    /// </summary>
    [JsonProperty("IsInBox")]
    public bool InUserTackleBox { get; set; }
    [JsonProperty("Photo")]
    public Media? Photo { get; set; }

    public bool HasReviews => ReviewSummary?.HasReviews ?? false;


    public EntityType Type => EntityType.TackleGearProduct;

    public AttributedText Name => Title;
    //class for deserialization only

    public override bool Equals(object obj)
    {
        TackleGearSearchResultItem? other = obj as TackleGearSearchResultItem;
        if (other == null)
        {
            return false;
        }
        return other.Id == Id;
    }

    /// <summary>
    /// The hash derives from Id alone, which keeps it consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return 2108858624 + Id.GetHashCode();
    }

    /// <summary>
    /// A missing Category gives CategoryId 0. GearSummary.Header then finds no built-in category
    /// and falls back to CategoryName, which is also null, so only the manufacturer name shows.
    /// </summary>
    internal GearSummary ToGearSummary()
    {
        return new GearSummary
        {
            Id = Id,
            Description = Title,
            CategoryId = Category?.Id ?? 0,
            CategoryName = Category?.Description,
            ManufacturerName = Manufacturer?.Description,
            ProductGroupName = Group?.Description,
            Photo = Photo,
            InUserTackleBox = InUserTackleBox,
            ReviewSummary = ReviewSummary,
        };
    }
}
