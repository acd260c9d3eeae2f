using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.FishSpecies;

/// <summary>
/// A fish species the user reports as missing, sent to the admin log.
/// </summary>
public class AddMissingSpeciesModel
{
    public string Id { get; set; }
    public string CommonName { get; set; }
    public string Description { get; set; }
    public Point Location { get; set; }
    public Media Photo { get; set; }
}
