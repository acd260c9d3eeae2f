/*
 * Holds one batch of products for a category, with HasMore telling whether further products exist.
 */
namespace RenvaRex.Core.Models.TackleGear;

public class TackleGearProductSummaryByCategory
{
    public IList<TackleGearProduct>? Products { get; set; }

    public bool HasMore { get; set; }
}
