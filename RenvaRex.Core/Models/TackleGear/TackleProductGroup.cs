using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.TackleGear;

/// <summary>
/// A product line of a manufacturer in a gear category.
/// </summary>
public class TackleProductGroup
{
    public string Id { get; set; }
    public string Name { get; set; }
    public Media PhotoMedia { get; set; }
}
