/*
 * Holds a flattened view of one tackle product: its category, manufacturer, reviews, stores and
 * ownership flags. Header builds an uppercase label from the category's localized name and the
 * manufacturer name, looking the category up in the built-in table. ToUserTackleBoxSummaryModel
 * reshapes the summary into the tackle-box model, and CanBeAddedToRecentlyUsed uses IsCustom and
 * UserId to decide whether the item may be listed for the current user.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Models.TackleGear;

public class GearSummary : IdDescriptionWithPhoto<string>, IIdentifiableEntityType, IReviewEnabledEntity
{
    public string ManufacturerName { get; set; }
    public string? ProductGroupName { get; set; }
    public int CategoryId { get; set; }
    public string? CategoryName { get; set; }
    public ReviewSummary? ReviewSummary { get; set; }
    public IReadOnlyList<Seller>? Stores { get; set; }

    public int? CatchesCount { get; set; }

    public bool IsCustom { get; set; }
    public string UserId { get; set; }
    public string ResponseId { get; set; }

    public bool? InUserTackleBox { get; set; }

    public string Header
    {
        get
        {
            // A known CategoryId uses the built-in localized name. An unknown id, such as 0, falls
            // back to the stored CategoryName.
            var categoryName = TackleGearCategoryModel.FromId(CategoryId)?.Name ?? CategoryName;
            if (string.IsNullOrEmpty(categoryName) || string.IsNullOrEmpty(ManufacturerName))
            {
                // If either part is missing, ManufacturerName is returned unchanged, and it can
                // itself be null or empty.
                return ManufacturerName;
            }

            return String.Format(Strings.GearUsedHeader, categoryName, ManufacturerName).ToUpper();
        }
    }

    public EntityType Type => EntityType.TackleGear;
    public bool HasReviews => ReviewSummary?.HasReviews ?? false;
    public AttributedText Name => Description;

    /// <summary>
    /// Manufacturer and ProductGroup carry only descriptions, with no Id. Id is copied both as the
    /// summary Id and as the Product Id. The category name is taken as stored, not looked up.
    /// IsCustom, UserId, CatchesCount and InUserTackleBox are not carried over.
    /// </summary>
    public UserTackleBoxSummaryModel ToUserTackleBoxSummaryModel()
    {
        var summary = new UserTackleBoxSummaryModel()
        {
            Id = Id,
            Category = new IdDescription<int>()
            {
                Id = this.CategoryId,
                Description = this.CategoryName
            },
            Manufacturer = new IdDescription<string>()
            {
                Description = this.ManufacturerName
            },
            ProductGroup = new IdDescription<string>()
            {
                Description = this.ProductGroupName
            },
            Product = new IdDescription<string>()
            {
                Id = this.Id,
                Description = this.Description
            },
            PhotoMedia = this.Photo,
            ReviewSummary = this.ReviewSummary,
            Stores = this.Stores,
        };

        return summary;
    }

    /// <summary>
    /// Non-custom gear always qualifies; custom gear qualifies only when its UserId equals the
    /// current user's id.
    /// </summary>
    internal bool CanBeAddedToRecentlyUsed(string currentUserId) => !IsCustom || UserId == currentUserId;
}
