/*
 * Holds a tackle gear brand's id, display name and photo, and turns its id and name into an
 * id-description pair.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.TackleGear;

/// <summary>
/// A tackle gear brand.
/// </summary>
public class TackleGearManufacturer : ITackleGear
{
    public string Id { get; set; }
    public AttributedText Name { get; set; }
    public Media PhotoMedia { get; set; }

    public IdDescription<string> ToIdDescription() => new IdDescription<string> { Id = Id, Description = Name };
}
