/*
 * Holds a product in a user's tackle box or gear setup and turns it back into a GearSummary, using
 * the same field mapping as the tackle gear product types.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;

namespace RenvaRex.Core.Models.TackleGear;

/// <summary>
/// A product in a user's tackle box or gear setup.
/// </summary>
public class UserTackleBoxSummaryModel
{
    public string Id { get; set; }
    public IdDescription<int> Category { get; set; }
    public IdDescription<string> Manufacturer { get; set; }
    public IdDescription<string> ProductGroup { get; set; }
    public IdDescription<string> Product { get; set; }
    public Media PhotoMedia { get; set; }
    public ReviewSummary? ReviewSummary { get; set; }
    public IReadOnlyList<Seller>? Stores { get; set; }

    /// <summary>
    /// The reverse of GearSummary.ToUserTackleBoxSummaryModel.
    /// </summary>
    public GearSummary ToGearSummary()
    {
        // InUserTackleBox, IsCustom and ResponseId are not set, so they keep GearSummary's
        // defaults. A missing Category gives CategoryId 0, and other missing parts give null
        // names.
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
            Stores = Stores
        };
    }
}
